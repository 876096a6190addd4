/*
 * Draws a fixed circle with its own additive SpriteBatch pass in camera space, and counts its age
 * up by each update's elapsed seconds until it reaches lifeTime and clears isAlive. Draw does not
 * look at isAlive, so the owner decides when to stop drawing a dead orb.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteMoveSep19
{
    /// <summary>
    /// The electric ring that a laser hit leaves on a police car: a circle at a fixed place that
    /// lives for lifeTime seconds.
    /// </summary>
    class ElictricOrb
    {
        Color color;
        float thickness;
        float lifeTime;
        Vector2 position;
        float radius;
        int smoothness;
        float age = 0f;
        public bool isAlive = true;

        public ElictricOrb(Game game, Color _color, float _thickness, float _lifeTime, Vector2 _position, float _radius, int _smoothness)
        {
            color = _color;
            thickness = _thickness;
            lifeTime = _lifeTime;
            position = _position;
            radius = _radius;
            smoothness = _smoothness;
        }

        public void Update(GameTime gameTime)
        {
            age += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Uses >=, so an orb with lifeTime 3 dies on the update where its summed age first
            // reaches 3 s, and an orb with a lifeTime of 0 dies on its first update.
            if (age >= lifeTime)
            {
                isAlive = false;
            }
        }

        public void Draw(Game game, SpriteBatch spriteBatch, Camera camera)
        {
            // Begin and End are both made here, so Draw must be called outside any other Begin on
            // the same batch.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive, null, null, null, null, camera.transformMatrix);
            Circle.DrawCircle(game, spriteBatch, color, thickness, position, radius, smoothness);
            spriteBatch.End();
        }
    }
}
