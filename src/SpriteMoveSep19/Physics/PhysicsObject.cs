using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SpriteMoveSep19.Physics
{
	/// <summary>
	/// Sums one-shot and constant forces each update and takes position from their totals.
	/// </summary>
	class PhysicsObject
	{
        public const float TIMER = 0.2f;
		float mass;
		Weight weight;
		List<Force> ListOfForces = new List<Force>();
        List<Force> ListOfConstentForces = new List<Force>(); // constant forces are forces over a period of time.
        Vector2 constForceCombined = Vector2.Zero;
		Vector2 forcesCombined;
		Vector2 normalizedForceDirection;
		Friction airFriction;
		public Vector2 position;
        public float timer = TIMER;
		float velocity;
        float dragFactor = 0f;
		public PhysicsObject(float _mass)
		{
			mass = _mass;
			//Weight is a constant
			weight = new Weight(mass, 9.81f);
			// forcesCombined is still zero here, so velocity starts at 0.
			velocity = forcesCombined.Length(); //get the magnitude of force vector
			airFriction = new Friction(0.5f, velocity);
		}

		public void Update(GameTime gameTime)
		{
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            timer -= elapsedTime;
			CalcForce();
            // One-shot forces act on a single update.
            ListOfForces.Clear();
            
			velocity = forcesCombined.Length();
			airFriction = new Friction(0.6f, velocity);
            // The drag factor stays within 0 to 1. Growing by 0.0004 per update, it reaches 1
            // after 2500 updates.
            dragFactor = MathHelper.Clamp(dragFactor, 0f, 1f);
			Vector2 fricVector = -forcesCombined*dragFactor;
			// The drag is the combined force reversed and scaled, so it grows as dragFactor rises.
			AddForce(new Force(1, fricVector));
            dragFactor += 0.0004f; //drag over time
            // add friction to velocity with memory to slow it down gradually.
			position = weight.WeightVector + constForceCombined + forcesCombined;
		}
		public void CalcForce()
		{
			//Reset the magnitude, or the values in the vector combined array will add over time
			forcesCombined = Vector2.Zero;
            // Both totals are rebuilt from their lists on every call.
            constForceCombined = Vector2.Zero;
            foreach (Force force in ListOfForces)
            {
                ///Combining forces.
                forcesCombined += force.GetForce();
            }
            foreach (Force force in ListOfConstentForces)
            {
                ///Combining forces.
                constForceCombined += force.GetForce();
            }

			//What if there are no forces - means the magnitude is on the order of e^-8.
			//so whenever the magnitude of the vector is so close to zero, make it zero.
			//whenever we try and normalize a zero magnitude force vector, the normalized answer
			//will give us a snan real number (error)
			if (forcesCombined.LengthSquared() < 0.00000001)
				forcesCombined = Vector2.Zero;
			else
				normalizedForceDirection = Vector2.Normalize(forcesCombined);
		}

		public void AddForce(Force newForce)
		{
			ListOfForces.Add(newForce);
		}
        /// <summary>
        /// Constant forces are summed separately from one-shot forces.
        /// </summary>
        public void AddConstantForce(Force newForce)
        {
            ListOfConstentForces.Add(newForce);
        }
	}
}
