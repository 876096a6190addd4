/*
 * A projectile scene object that starts at the given position facing the given direction, with a
 * fixed small scale and speed, and plays its sound quietly as soon as it is created.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SpriteMoveSep19
{
    class Bullet : SceneObject
    {
        public Bullet(Game game, string textureName, Camera camera, float direction, Vector2 startPos)
            : base(game, textureName, new Vector2(100, 100), camera, "")
        {
            scale = 0.3f;
            // Overwrites the placeholder position handed to the base constructor.
            position = startPos; // gives gun current position
            rotation = direction;
            velocity = 40f;
            instance.Volume = 0.1f;
            instance.Play();
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
