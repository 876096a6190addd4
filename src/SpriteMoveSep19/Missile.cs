using System;
using Microsoft.Xna.Framework;

namespace SpriteMoveSep19
{
    /// <summary>
    /// Rotation and calcAngle are both in degrees.
    /// </summary>
    class Missile : SceneObject
    {

        const float TURN_SPEED = 4.0f;
        const float MAX_DISTANCE = 5;

        Vector2 endPos = new Vector2();
        Vector2 firstPos;
        float ANGLE_OFFSET = 30;

        Random r = new Random();

        public Missile(Game game, string textureName, Camera camera, float direction, Vector2 startPos, Vector2 _endPos)
            : base(game, textureName, new Vector2(100, 100), camera, "")
        {
           
            scale = 0.3f;
            position = startPos;
            firstPos = startPos; 
            // r.Next(-2, 2) returns -2 to 1, so the starting offset is -60, -30, 0 or +30 degrees.
            rotation = direction + (ANGLE_OFFSET * r.Next(-2, 2));
            velocity = 5f;

            endPos = _endPos;

        }

        public override void Initialize()
        {

            base.Initialize();
        }
        public override void LoadContent()
        {

            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            ChaseFire(endPos);

            // MAX_DISTANCE is one step at velocity 5, so isAlive goes false within the last step
            // to endPos.
            if (Vector2.Distance(endPos, position) <= MAX_DISTANCE)
            {
                isAlive = false;
            }

            base.Update(gameTime);
        }

        private void ChaseFire(Vector2 Target)
        {
            float targetAngle = calcAngle(Target);

            // The turn is a fixed 4-degree step toward the target angle the short way round.
            // Near the target angle, rotation alternates around it.
            if(MathHelper.WrapAngle(MathHelper.ToRadians(targetAngle - rotation)) >= 0)
            {
                rotation = rotation + TURN_SPEED;
            }
            else
            {
                rotation = rotation - TURN_SPEED; 
            }

            
        }

        private float calcAngle(Vector2 point)
        {
            float yValue = point.Y - position.Y;
            float xValue = point.X - position.X;
            return (float)(Math.Atan2(yValue, xValue) * 180 / Math.PI);
        }
    }
}
