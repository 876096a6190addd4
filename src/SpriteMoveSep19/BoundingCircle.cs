/*
 * Circle collision shape with a mutable centre and radius, tested against a point, the four
 * corners of a Rectangle, or another circle. Every test uses a strict less-than on distances, so
 * contact at exactly the radius is not a hit.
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
    class BoundingCircle
    {
        private Vector2 position;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        private float radius;

        public float Radius
        {
            get { return radius; }
            set { radius = value; }
        }
        public BoundingCircle(Vector2 _position,float _radius)
        {
            position = _position;
            radius = _radius;
        }
        /// <summary>
        /// True only when the point lies strictly inside; for centre (0,0) and radius 5, the point
        /// (3,4) is at distance 5 and returns false.
        /// </summary>
        public bool Intersects(Vector2 point)
        {
            if (Vector2.Distance(position, point) < radius)
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Check if any of the rectangle corners lies inside the circle.
        /// </summary>
        public bool Intersects(Rectangle rec)
        {
            // Right and Bottom are X+Width and Y+Height, so these are the outer corners; a circle
            // at (0,0) with radius 5 and Rectangle(3,3,10,10) hit on the top-left corner (3,3),
            // about 4.24 away.
            Vector2 topLeft = new Vector2(rec.Left, rec.Top);
            Vector2 topRight = new Vector2 (rec.Right, rec.Top);
            Vector2 bottomLeft = new Vector2 (rec.Left, rec.Bottom);
            Vector2 bottomRight = new Vector2 (rec.Right, rec.Bottom);
            if (Vector2.Distance(this.position, topLeft) < radius)
            {
                return true;
            }
            else if (Vector2.Distance(this.position, topRight) < radius)
            {
                return true;
            }
            else if (Vector2.Distance(this.position, bottomLeft) < radius)
            {
                return true;
            }
            else if (Vector2.Distance(this.position, bottomRight) < radius)
            {
                return true;
            }
            else 
                return false;

        }
        /// <summary>
        /// Check if the distance between the two centers is lower than the sum of radiuses
        /// </summary>
        public bool Intersects(BoundingCircle cir)
        {
            // Centres (0,0) and (5,0) with radii 3 and 2 are 5 apart, which is not below 5, so
            // they do not intersect.
            if (Vector2.Distance(this.position, cir.position) < this.radius + cir.radius)
            {
                return true;
            }
            else return false;
        }
    }
}
