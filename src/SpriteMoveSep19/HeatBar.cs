/*
 * Tracks weapon heat that AddHeat raises and Update bleeds off over time. canFire is set while
 * heat is at or below fireHeatLimit, and the heat is drawn as a bar from the fourth texture row.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SpriteMoveSep19
{
    class HeatBar : SceneObject
    {
        int YPosMoveAmount;
        Rectangle visableRectangle;
        public int heatAmount = 0;
        const int HEAT_MAX_ADD_AMOUNT = 33;
        const int HEAT_LOSS_AMOUNT = 10;
        public bool canFire = false;
        public int fireHeatLimit = 66;


        public HeatBar(Game game, String textureName, Camera camera, Vector2 startPos)
            : base(game, textureName, startPos, camera, "")
        {
            scale = 1f;
        }
        public override void LoadContent()
        {
            base.LoadContent();
            YPosMoveAmount = texture.Height / 4;
            // Always shows the fourth row of the four-row sheet.
            visableRectangle = new Rectangle(0, YPosMoveAmount * 3, texture.Width, YPosMoveAmount);
        }
        public void Update(GameTime gameTime, Game game, Vector2 updatePos)
        {
            position = updatePos;

            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Uses SceneObject's 0.25 second timer, so heat drops by 10 four times a second, 40
            // per second.
            timer -= elapsedTime;
            if (timer < 0)
            {
                heatAmount -= HEAT_LOSS_AMOUNT;
                timer = TIMER;
            }

            if (heatAmount <= fireHeatLimit)
            {
                canFire = true;
            }
            else
            {

                canFire = false;
            }

            if (heatAmount <= 0)
            {
                heatAmount = 0;
            }



            base.Update(gameTime);
        }
        /// <summary>
        /// Adds only while heat is at most 79, then caps at 99: from 79, adding 33 gives 112,
        /// stored as 99; from 80 the add is ignored.
        /// </summary>
        public void AddHeat(int amount)
        {
            if (heatAmount <= 79)
            {
                heatAmount += amount;
            }
            if (heatAmount > 99)
            {
                heatAmount = 99;
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null, matrix * camera.transformMatrix);
            // Same width rule as the health bar: heat 99 draws 376 pixels wide, 130 units down in
            // the bar's own frame.
            spriteBatch.Draw(texture, new Rectangle(-texture.Width / 2 + 20, 130, 380 * heatAmount / 100, 30), visableRectangle, Color.White);
           
            spriteBatch.End();
        }
    }
}
