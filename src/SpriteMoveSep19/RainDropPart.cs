/*
 * Single raindrop moved by a PhysicsObject and drawn as a tinted, rotated rectangle. The
 * constructor loads the drop texture, centres its origin and adds a constant force of 5 along
 * angle, which is in degrees. Each Update advances the physics object and adds its position to the
 * drop's position. draw opens and closes its own SpriteBatch, so it must not be called inside
 * another Begin/End pair.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SpriteMoveSep19.Physics;

namespace SpriteMoveSep19
{
    class RainDropPart
    {
        Rectangle dropRectangle;
        Vector2 position;
        public Vector2 Position
        {
            get 
            { return position; }
        
        }
        Texture2D texture;
        float angle, dropWidth, dropHeight;
        Color color;
        Vector2 origin;
        PhysicsObject p;
        float alpha = 1.0f;

        List<Vector2> ListOfForces = new List<Vector2>();

        public RainDropPart(Game game, float _angle, Vector2 startPosition, float dropletScaleWidth, float dropScaleHeight,float startingAlpha = 1.0f)
        {
            angle = _angle;
            position = startPosition;
            alpha = startingAlpha;
            dropHeight = dropScaleHeight;
            dropWidth = dropletScaleWidth;

            dropRectangle = new Rectangle((int)position.X, (int)position.Y, (int)dropletScaleWidth, (int)dropScaleHeight);
            texture =  game.Content.Load<Texture2D>("Effects/drop");
            color = Color.Blue;
            // Integer division, so a texture 5 pixels wide pivots at x = 2.
            origin = new Vector2(texture.Width / 2, texture.Height / 2);

            p = new PhysicsObject(1f);
            p.AddConstantForce(new Force(5.0f, MathPhisics.AngleToDirectionVector(MathHelper.ToRadians(angle))));

        }

        public void initalize()
        {
       
        }
        public void Update(GameTime gameTime)
        {

            p.Update(gameTime);
            position += p.position;
            dropRectangle.X += (int)position.X; 
            dropRectangle.Y += (int)position.Y;
        }
        public void AddForce(Force force)
        {
            p.AddForce(force);
        }

        public void AddConstantForce(Force force)
        {
            p.AddConstantForce(force);
        }

        public void draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            // The destination rectangle sets the drawn size in pixels from dropWidth and
            // dropHeight, truncated to int. Alpha scales the blue tint, so 0.5 gives half-strength
            // blue, and the rotation is -angle in radians.
            spriteBatch.Draw(texture, new Rectangle((int)position.X, (int)position.Y, (int)dropWidth, (int)dropHeight), null, color * alpha, -MathHelper.ToRadians(angle), origin, SpriteEffects.None, 1);
            spriteBatch.End();
        }
        
    }
}
