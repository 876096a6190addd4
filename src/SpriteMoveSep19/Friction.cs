    
/*
 * Computes air drag as 0.5 × density × velocity² × drag coefficient, from values fixed at
 * construction.
 */
namespace SpriteMoveSep19
{
    class Friction
    {
        float ForceDrag;
        float DragCoef = .39f; //variable depending on the object shape 
        float density;
        float velocity;

        public Friction(float _density, float ObjectVelocity)
        {
            density = _density;
            velocity = ObjectVelocity;

        }

        public float calcAirFriction()
        {
            // E.g. density 1.2, velocity 10: 0.5 × 1.2 × 100 × 0.39 = 23.4.
            ForceDrag = 0.5f * (density * (velocity * velocity) * DragCoef);
            return ForceDrag;


        }

    }
}
