/*
 * Draws a health bar that follows a given position. The texture is a sheet of four stacked rows;
 * Damage picks the row from current health, and Draw scales the drawn width by health.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SpriteMoveSep19
{
    class HealthBar : SceneObject
    {

        int YPosMoveAmount;
        Rectangle visableRectangle;
        public int healthAmount = 100;

        public HealthBar(Game game, String textureName, Camera camera, Vector2 startPos)
            : base(game, textureName, startPos, camera, "")
        {
            scale = 1f;
        }
        public override void LoadContent()
        {
            base.LoadContent();
            // Set here, so LoadContent must run before Damage or Draw.
            YPosMoveAmount = texture.Height / 4;
            visableRectangle = new Rectangle(0, 0, texture.Width, YPosMoveAmount);

        }
        public void Update(GameTime gameTime, Game game, Vector2 updatePos)
        {
            position = updatePos;


            base.Update(gameTime);
        }
        public void Damage(int Amount)
        {
            // The row is chosen before subtracting, so it reflects the previous health: at 80,
            // Damage(10) keeps row 0 and leaves 70; the next call picks row 1. At negative health
            // no branch matches and the row stays.
            if (healthAmount >= 75)
            {
                visableRectangle.Y = 0;
            }
            else if (healthAmount <= 75 && healthAmount >= 50)
            {
                visableRectangle.Y = YPosMoveAmount * 1;
            }
            else if (healthAmount <= 50 && healthAmount >= 25)
            {
                visableRectangle.Y = YPosMoveAmount * 2;
            }
            else if (healthAmount <= 25 && healthAmount >= 0)
            {
                visableRectangle.Y = YPosMoveAmount * 3;
            }
            healthAmount -= Amount;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null, matrix * camera.transformMatrix);//drawing the healthbar

            // Width is 380 × health / 100 in integer math, e.g. 50 gives 190.
            spriteBatch.Draw(texture, new Rectangle(-texture.Width / 2 + 20, 100, 380 * healthAmount / 100, 30), visableRectangle, Color.White);
           

            spriteBatch.End();
        }
    }
}
