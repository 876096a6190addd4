/*
 * Holds one particle's state: birth time and lifespan, start and current position, motion vectors,
 * scale, tint and texture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

struct ParticleData
{
    public float BirthTime;
    public float MaxAge;
    public Vector2 OriginalPosition;
    public Vector2 Acceleration;
    public Vector2 Direction;
    public Vector2 Position;
    public float Scaling;
    public Color modColor;
    public Texture2D texture;
}
