/*
 * Holds a downward weight force, mass × gravity along +Y, which points down on screen; the
 * defaults give (0, 9.81).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace SpriteMoveSep19
{
    class Weight
    {
        //var for weight
        private float gravity;
        private float mass;
        private Vector2 weightVector;

        #region accessors
        public float Gravity
        {
            get { return gravity; }
            set { gravity = value; }
        }

        public float Mass
        {
            get { return mass; }
            set { mass = value; }
        }

        public Vector2 WeightVector
        {
            get { return weightVector; }
            set { weightVector = value; }
        }
        #endregion


        public Weight(float mass = 1.0f, float _gravity = 9.81f)
        {
            Vector2 down = new Vector2(0, 1);

            this.mass = mass;
            gravity = _gravity;

            // Computed once here; setting Mass or Gravity later leaves WeightVector unchanged
            // unless it is assigned directly.
            weightVector = down * mass * gravity;

        }
        public Vector2 getWeightVector()
        {
            return weightVector;
        }


    }
}
