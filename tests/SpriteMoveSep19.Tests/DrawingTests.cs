/*
 * Checks what the bottle bar, the circles and the triggers put on screen. Render draws into a 1280
 * by 1024 render target cleared to black and reads every pixel back. Each test then looks for lit
 * or fill-coloured pixels where the drawing should have left them.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace SpriteMoveSep19.Tests
{
    /// <summary>
    /// What the bottle bar and the circles put on screen, read back from a render target.
    /// </summary>
    [Collection("Game")]
    public class DrawingTests
    {
        readonly GameFixture f;

        public DrawingTests(GameFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// The pixels come back row by row, so the pixel at (x, y) sits at index y * 1280 + x;
        /// SetRenderTarget(null) goes back to the back buffer before GetData reads the target.
        /// </summary>
        Color[] Render(Action<SpriteBatch> draw)
        {
            GraphicsDevice device = f.Game.GraphicsDevice;
            using (RenderTarget2D target = new RenderTarget2D(device, 1280, 1024))
            using (SpriteBatch batch = new SpriteBatch(device))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                batch.Begin();
                draw(batch);
                batch.End();
                device.SetRenderTarget(null);
                Color[] pixels = new Color[1280 * 1024];
                target.GetData(pixels);
                return pixels;
            }
        }

        [Fact]
        public void TheBottleFillsFromTheBottomToThePercent()
        {
            f.Run(() =>
            {
                Color[] fill = new Color[1];
                // The fill texture's top-left pixel gives the fill colour, and pixels that match
                // it count as filled.
                TextureManager.BOTTLE_FILL.GetData(0, new Rectangle(0, 0, 1, 1), fill, 0, 1);
                int height = TextureManager.BOTTLE_FILL.Height;

                // 150 tests the clamp, so it has to fill just as 100 does.
                foreach (int percent in new[] { 40, 150 })
                {
                    Color[] pixels = Render(batch => EventManager.DrawDrunkBar(percent, batch));
                    // One column through the middle of the bar, top to bottom.
                    int column = Enumerable.Range(0, 1280).First(x => pixels[900 * 1280 + x] != Color.Black) + 10;
                    int[] filled = Enumerable.Range(0, 1024).Where(y => pixels[y * 1280 + column] == fill[0]).ToArray();
                    // For example, a fill texture 200 pixels high gives 80 filled rows at 40, and
                    // all 200 rows at 150.
                    Assert.Equal(height * Math.Min(percent, 100) / 100, filled.Length);
                    int frameBottom = Enumerable.Range(0, 1024).Last(y => pixels[y * 1280 + column] != Color.Black);
                    // The lowest filled row is the lowest lit row, so the fill rests on the bottom
                    // of the frame.
                    Assert.Equal(frameBottom, filled.Max());
                }
            });
        }

        [Fact]
        public void EachCircleIsDrawnAtItsOwnRadius()
        {
            f.Run(() =>
            {
                Vector2 centre = new Vector2(640, 512);
                Color[] pixels = Render(batch =>
                {
                    // Two circles share one centre but differ in radius and side count, so each
                    // one has to be found on its own ring.
                    Circle.DrawCircle(f.Game, batch, Color.White, 4, centre, 130, 32);
                    Circle.DrawCircle(f.Game, batch, Color.White, 4, centre, 200, 16);
                });
                foreach (Vector2 side in new[] { new Vector2(130, 32), new Vector2(200, 16) })
                {
                    // The middle of the circle's first edge, which starts at angle 0; the line lies
                    // within its thickness to one side.
                    float radius = side.X;
                    float step = MathHelper.TwoPi / side.Y;
                    // The midpoint of the chord from angle 0 to one step, which is radius times
                    // the mean of the two unit vectors: about 0.6 units inside the ring for radius
                    // 130 with 32 sides, and about 3.8 units inside for radius 200 with 16 sides.
                    Vector2 edge = centre + radius * (Vector2.UnitX + new Vector2(MathF.Cos(step), MathF.Sin(step))) / 2;
                    // Searches a 9 by 9 square around that point for white, since the 4 pixel line
                    // lies to one side of the edge.
                    Assert.Contains(Color.White, Enumerable.Range(-4, 9).SelectMany(dy => Enumerable.Range(-4, 9).Select(dx => pixels[((int)edge.Y + dy) * 1280 + (int)edge.X + dx])));
                }
            });
        }

        [Fact]
        public void ATriggerOfEitherTypeShowsItsMessageWhileItsTargetIsInside()
        {
            f.Run(() =>
            {
                Camera camera = new Camera(f.Game.GraphicsDevice.Viewport, 10000, 10000, 1, new Vector2(640, 512));
                // A police sprite that serves only as the object whose bounds the trigger checks.
                SceneObject target = new SceneObject(f.Game, "Police", Vector2.Zero, camera, "");
                foreach (TriggerType type in new[] { TriggerType.once, TriggerType.multiple })
                {
                    Trigger trigger = new Trigger(f.Game, new Vector2(640, 512), camera, 100, type, "Hello", Color.White, 0);
                    trigger.targetObject(target);
                    foreach (bool inside in new[] { true, false })
                    {
                        // Bounds at x 630 sit inside the trigger at (640, 512), and bounds at x
                        // 2000 are far outside it.
                        target.bounds = new Rectangle(inside ? 630 : 2000, 500, 10, 10);
                        trigger.Update(f.Tick());
                        // Any lit pixel counts as the message shown; for both types, the same
                        // trigger has to hide it again once the target leaves.
                        Assert.Equal(inside, Render(trigger.Draw).Any(pixel => pixel != Color.Black));
                    }
                }
            });
        }
    }
}
