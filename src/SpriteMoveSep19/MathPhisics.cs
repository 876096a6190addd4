/*
 * Angle conversions in radians for 2D movement and aiming.
 */
using System;
using Microsoft.Xna.Framework;

namespace SpriteMoveSep19
{
    public static class MathPhisics
    {
        public static Vector2 AngleToDirectionVector(float angleInRadians)
        {
            // Angle 0 points up (negative Y), unlike AngleBetweenTwoPoints2D, where 0 points along
            // positive X.
            Vector2 forwardDirection = new Vector2(0, -1);
            return Vector2.Transform(forwardDirection, Matrix.CreateRotationZ(angleInRadians));
        }

        public static float AngleBetweenTwoPoints2D(Vector2 first, Vector2 second)
        {
            return (float)Math.Atan2(second.Y - first.Y, second.X - first.X);
        }
    }

}
