using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteMoveSep19 {
	/// <summary>
	/// A class that is used to draw circles.
	/// </summary>
	static class Circle {
		/// <summary>
		/// Offsets from the centre, rebuilt by every call from its own radius and smoothness.
		/// </summary>
		private static List<Vector2> listOfPoints = new List<Vector2>();
		public static void DrawCircle(Game game, SpriteBatch spriteBatch, Color color, float thickness, Vector2 position, float radius = 14, float circleSmothness = 16) {
			// Degrees between neighbouring points. With a smoothness of 32 this is 11.25.
			float angle = 360 / circleSmothness;
			Vector2 tempVektor = Vector2.Zero;
			listOfPoints.Clear();
			for (int i = 0; i < circleSmothness; i++) {
				tempVektor.X = radius * (float)Math.Cos(MathHelper.ToRadians(angle * i));
				tempVektor.Y = radius * (float)Math.Sin(MathHelper.ToRadians(angle * i));
				if (listOfPoints.Count < circleSmothness) {
					listOfPoints.Add(tempVektor);
				}
			}

			for (int i = 0; i < listOfPoints.Count; i++) {
				Vector2 vector1 = listOfPoints[i];
				Vector2 vector2;
				// The last point joins back to the first to close the outline.
				if (i == listOfPoints.Count - 1) {
					vector2 = listOfPoints[0];
				}
				else {
					vector2 = listOfPoints[i + 1];
				}
				Line.DrawLine(game, spriteBatch, color, vector1 + position, vector2 + position, thickness);
			}
		}
	}
}
