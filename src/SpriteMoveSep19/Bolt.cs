using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteMoveSep19
{
    /// <summary>
    /// The laser shot: a jagged bolt from the gun to the target, made of segments whose joints
    /// lie off the straight line at random. A fading bolt dies out over LIFE_TIME seconds and
    /// then draws nothing.
    /// </summary>
    class Bolt
    {
        const float LIFE_TIME = 0.5f;
        /// <summary>
        /// How far a joint may lie off the line, as a share of one segment's length.
        /// </summary>
        const float JAGGEDNESS = 0.5f;

        static Random rand = new Random();

        List<Vector2> points = new List<Vector2>();
        float thickness;
        bool fades;
        float alpha = 1f;

        public Bolt(Game game, Vector2 startPosition, Vector2 endPosition, float _thickness, int segments, bool _fades)
        {
            thickness = _thickness;
            fades = _fades;

            Vector2 line = endPosition - startPosition;
            // Unit vector at right angles to the line; zero when both ends are the same point.
            Vector2 normal = line == Vector2.Zero ? Vector2.Zero : Vector2.Normalize(new Vector2(-line.Y, line.X));
            float maxOffset = line.Length() / segments * JAGGEDNESS;

            points.Add(startPosition);
            for (int i = 1; i < segments; i++)
            {
                float offset = ((float)rand.NextDouble() * 2 - 1) * maxOffset;
                points.Add(startPosition + line * i / segments + normal * offset);
            }
            points.Add(endPosition);
        }

        public void Update(GameTime gameTime)
        {
            if (fades)
            {
                alpha -= (float)gameTime.ElapsedGameTime.TotalSeconds / LIFE_TIME;
            }
        }

        public void Draw(Game game, SpriteBatch spriteBatch, Camera camera)
        {
            if (alpha <= 0)
            {
                return;
            }
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive, null, null, null, null, camera.transformMatrix);
            for (int i = 0; i < points.Count - 1; i++)
            {
                Line.DrawLine(game, spriteBatch, Color.LightBlue * alpha, points[i], points[i + 1], thickness, 0);
            }
            spriteBatch.End();
        }
    }
}
