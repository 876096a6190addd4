using Microsoft.Xna.Framework;

namespace SpriteMoveSep19.Physics
{
	/// <summary>
	/// A force as a magnitude along a direction. The direction is not normalized, so
	/// GetForce scales it as given.
	/// </summary>
	class Force
	{
		float magnitude;
		Vector2 direction;

		public Force(float _magnitude, Vector2 _direction)
		{
			magnitude = _magnitude;
			direction = _direction;
		}

		public Vector2 GetForce()
		{
			return direction * magnitude;
		}
	}
}
