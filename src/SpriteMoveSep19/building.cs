/*
 * Scenery scene object with one of five looks picked at random at construction. Looks 1 to 4 draw
 * a red ring and the matching static texture, while look 5 draws a looping animated texture
 * instead. Update advances that animation each frame. Bump moves the position, the animation and
 * the bounding circle together, so collision and drawing stay in step.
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
    class building : SceneObject
    {
        /// <summary>
        /// One generator for all buildings, so buildings created in the same frame still get
        /// independent looks.
        /// </summary>
        static Random rand = new Random();

        Texture2D buildingTexture;
        Animation buildingAnimation;

        int look = 0;

        public building(Game _game, Vector2 startPosition, Camera camera) : base(_game,"building",startPosition,camera,"")  {
            // The value, 1 to 5, picks the texture "Content/building" + look (building3 for 3, for
            // example) and, at 5, the animated drawing path.
            look = rand.Next(1,6);

            game = _game;
            position = startPosition;
            scale = 9.3f;
            buildingTexture = game.Content.Load<Texture2D>("Content/building"+look);
            // The animation is built for every building but drawn only when look is 5.
            buildingAnimation = new Animation(game.Content.Load<Texture2D>("Content/building5"), 8, 1, 
                rotation, scale, position);
            buildingAnimation.AddAnimation("light", 1);
            buildingAnimation.AnimationRunning = "light";
            buildingAnimation.isLooping = true;
            buildingAnimation.FramePerSecond = 2;
            
            texture = buildingTexture;
            // The collision radius is fixed at 54 * scale / 2, which is 251.1 with scale 9.3,
            // whichever texture was loaded.
            boundingCircle = new BoundingCircle(position, 54 * scale / 2);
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
            if (look == 5)
            {
                // For look 5 only the animation is drawn, with the camera transform and no ring.
                spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.transformMatrix);
                buildingAnimation.Draw(spriteBatch);
                spriteBatch.End();
            }
            else
            {
                // Ring and sprite use separate batches so that the additive blend applies only to
                // the ring; the second Begin passes a null blend state, which SpriteBatch treats
                // as alpha blending.
                spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive, null, null, null, null, camera.transformMatrix);
                    Circle.DrawCircle(game, spriteBatch, Color.Red, 10, position,130,32);
                spriteBatch.End();
                spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.transformMatrix);
                // Drawn at position around the inherited origin and enlarged 9.3 times.
                spriteBatch.Draw(buildingTexture,
         position,
         new Rectangle(0, 0, buildingTexture.Width, buildingTexture.Height),
         Color.White,
         rotation,
         origin,
         scale,
         SpriteEffects.None,
         1);


                 spriteBatch.End();
            }
            base.Draw(spriteBatch);

        }
        /// <summary>
        /// Converts the Atan2 result to degrees with 180/π (about 57.3), so a point one unit
        /// further along +Y gives 90.
        /// </summary>
        float calcAngle(Vector2 point) {
            float yDiff = point.Y - position.Y;
            float xDiff = point.X - position.X;
            float radians = (float)Math.Atan2(yDiff, xDiff);
            float degrees = radians * (float)(180 / Math.PI);
            return degrees;
        }

        /// <summary>
        /// Pushes the building, its animation and its circle 5 units directly away from
        /// otherObjectPos. Example: if the other object is straight above, Y grows by 5.
        /// </summary>
        public void Bump(Vector2 otherObjectPos) {
            //calculate angle
            float angle = (float)Math.Atan2(otherObjectPos.Y - position.Y,
            otherObjectPos.X - position.X);
            Vector2 resultVector = Vector2.Zero;
            resultVector.X -= (float)Math.Cos(angle) * 5;

            resultVector.Y -= (float)Math.Sin(angle) * 5;
            position += resultVector;
            buildingAnimation.Position = position;
            // Moving the circle as well makes later Intersects tests use the new location.
            boundingCircle.Position = position;
        }
    }
}
