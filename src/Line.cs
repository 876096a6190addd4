/*
 * Draws a line segment by stretching one texture, rotated to the segment's angle and scaled by its
 * length and the thickness. From (0,0) to (3,4) the angle is atan2(4,3), about 0.93 rad, and the
 * length is 5.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class Line
{
    private static Texture2D pixelTexture;

    public static void DrawLine(Game game, SpriteBatch batch, Color color, 
                                Vector2 point1, Vector2 point2)
    {
        DrawLine(game, batch, color, point1, point2, 1.0f, 0.0f);
    }

    public static void DrawLine(Game game, SpriteBatch batch, Color color,
                                Vector2 startPoint, Vector2 endPoint,
                                float thinkness, float Layer = 0.0f)
    {
        pixelTexture = game.Content.Load<Texture2D>("Images/particle");
        float angle = (float)Math.Atan2(endPoint.Y - startPoint.Y,
                                        endPoint.X - startPoint.X);
        float length = (endPoint - startPoint).Length();

        // The origin at the middle of the texture's left edge keeps the line anchored at
        // startPoint and centred on it vertically.
        batch.Draw(pixelTexture, startPoint, null, color,
                   angle, new Vector2(0, pixelTexture.Height / 2),
                   new Vector2(length, thinkness),
                   SpriteEffects.None, Layer);
    }
}
