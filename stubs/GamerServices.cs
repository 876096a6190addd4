// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices, which MonoGame does not have.
// The game's files only name the namespace in a using; nothing in it is used.
namespace Microsoft.Xna.Framework.GamerServices
{
}
