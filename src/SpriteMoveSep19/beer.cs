/*
 * Collectible scene object shown as a scaled beer texture inside a red ring. The constructor loads
 * the texture, sets a bounding circle of radius width * scale / 2, and builds a looping animation
 * that Update advances each frame. Draw renders the ring and the sprite in two camera-transformed
 * SpriteBatch passes and then calls the base Draw.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SpriteMoveSep19;

namespace SpriteMoveSep19
{
    class beer : SceneObject
    {
        /// <summary>
        /// Static so that every instance draws from one generator; separate time-seeded Random
        /// objects created in the same tick would return the same values.
        /// </summary>
        static Random rand = new Random();

        Texture2D beerTexture;
        Animation buildingAnimation;

        public bool Collected = false;

        int look = 0;

        public beer(Game _game, Vector2 startPosition, Camera camera)
            : base(_game, "building", startPosition, camera,"") {
            // Next(1, 6) excludes the upper bound, so look is 1 to 5.
            look = rand.Next(1, 6);

            game = _game;
            position = startPosition;
            scale = 2f;
            beerTexture = game.Content.Load<Texture2D>("Content/beer");
            buildingAnimation = new Animation(game.Content.Load<Texture2D>("Content/building5"), 8, 1,
                rotation, scale, position);
            buildingAnimation.AddAnimation("light", 1);
            buildingAnimation.AnimationRunning = "light";
            buildingAnimation.isLooping = true;
            buildingAnimation.FramePerSecond = 2;
            
            texture = beerTexture;
            // With scale 2 the radius equals the texture width, for example 64 for a texture 64
            // pixels wide.
            boundingCircle = new BoundingCircle(position, beerTexture.Width * scale / 2);
        }
        public override void Initialize() {
            base.Initialize();
        }
        public override void LoadContent() {
            base.LoadContent();
        }
        public override void Update(GameTime gameTime) {
            buildingAnimation.Update(gameTime, MathHelper.ToRadians(rotation));
        }
        public override void Draw(SpriteBatch spriteBatch) {
        
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive, null, null, null, null, camera.transformMatrix);
           
            // Ring of 32 line segments with radius 130 and thickness 10, added onto what is
            // already drawn by additive blending.
            Circle.DrawCircle(game, spriteBatch, Color.Red, 10, position, 130, 32);
            spriteBatch.End();

                spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.transformMatrix);

                // Drawn at position + origin * 1.5, pivoting on the inherited origin field.
                spriteBatch.Draw(beerTexture,
         position + origin * 1.5f,
         new Rectangle(0, 0, beerTexture.Width, beerTexture.Height),
         Color.White,
         rotation,
         origin,
         scale,
         SpriteEffects.None,
         1);


                 spriteBatch.End();
            base.Draw(spriteBatch);

        }
        /// <summary>
        /// Returns degrees from this position toward point, in (-180, 180]; a point straight to the
        /// right gives 0.
        /// </summary>
        float calcAngle(Vector2 point) {
            float yDiff = point.Y - position.Y;
            float xDiff = point.X - position.X;
            float radians = (float)Math.Atan2(yDiff, xDiff);
            float degrees = radians * (float)(180 / Math.PI);
            return degrees;
        }

        /// <summary>
        /// Moves 5 units straight away from otherObjectPos: with the other object at (+3, +4)
        /// relative to this one, cos and sin are 0.6 and 0.8, so the step is (-3, -4).
        /// </summary>
        public void Bump(Vector2 otherObjectPos) {
            //calculate angle
            float angle = (float)Math.Atan2(otherObjectPos.Y - position.Y,
            otherObjectPos.X - position.X);
            Vector2 resultVector = Vector2.Zero;
            resultVector.X -= (float)Math.Cos(angle) * 5;

            resultVector.Y -= (float)Math.Sin(angle) * 5;
            position += resultVector;
        }
    }
}
