/*
 * Empty class: it holds no state and its constructor does nothing.
 */
namespace SpriteMoveSep19
{
    class XPBar
    {

        public XPBar()
        {

        }

    }
}
