/*
 * Tests driving the tank with W, A and S, the slowdown after the keys are let go, the camera
 * following inside the level while the player is held within it, and the camera keys. Scenes are
 * stepped at 1/60 s a frame with the keys held by PressKeys, and a Camera is also updated on its
 * own to test zoom and rotation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static SpriteMoveSep19.Tests.GameFixture;

namespace SpriteMoveSep19.Tests
{
    /// <summary>
    /// Driving the tank and the camera that follows it.
    /// </summary>
    [Collection("Game")]
    public class DrivingTests
    {
        readonly GameFixture f;

        public DrivingTests(GameFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void SpeedIsHeldToTheTopSpeedAndStepsBackWhenTheKeysAreLetGo()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                CarsOf(scene).Clear();
                Player player = PlayerOf(scene);
                Vector2 start = player.position;

                PressKeys(Keys.W);
                // 60 frames with W held drive the tank forward and leave smoke behind it.
                f.Step(scene, 60);
                // Smoke drifts out 50 to 160 degrees anticlockwise of the heading, 0 here.
                List<ParticleData> smoke = Get<List<ParticleData>>(Get<ParticleSystem>(player, "PS"), "smokeParticleList");
                Assert.NotEmpty(smoke);
                foreach (ParticleData puff in smoke)
                {
                    Vector2 drift = puff.Position - puff.OriginalPosition;
                    // Skips puffs that have not moved, because a zero drift has no direction.
                    if (drift.Length() > 0.01f) Assert.InRange(MathHelper.ToDegrees(MathF.Atan2(drift.Y, drift.X)), -160.01f, -49.99f);
                }
                // Another 60 frames before measuring, so that the speed has reached its top.
                f.Step(scene, 60);
                // Each frame moves by the clamped speed, less 0.4 on the frames the timer runs out.
                Vector2 before = player.position;
                f.Step(scene, 60);
                Assert.True(player.m_speed > 0);
                Assert.InRange(player.position.X - before.X, 60 * (player.m_speed - 0.4f), 60 * player.m_speed + 0.01f);
                // After 120 frames the tank is more than 300 units to the right, since heading 0
                // points along +X.
                Assert.True(before.X > start.X + 300);

                PressKeys(Keys.A);
                f.Step(scene, 10);
                // A held for 10 frames turns the heading one degree a frame, from 0 to -10.
                Assert.Equal(-10, player.rotation);

                PressKeys(Keys.S);
                f.Step(scene, 240);
                before = player.position;
                f.Step(scene, 60);
                // Uses distance and not the change in X, because the heading is now -10 degrees.
                Assert.InRange(Vector2.Distance(before, player.position), 60 * (player.m_speed - 0.4f), 60 * player.m_speed + 0.01f);

                PressKeys();
                f.Step(scene, 16);
                // 16 frames after letting go, the reversing speed has stepped toward zero but has
                // not reached it.
                Assert.InRange(player.velocity, -player.m_speed + 0.39f, 0f);
                f.Step(scene, 600);
                // 600 more frames bring the velocity to exactly 0.
                Assert.Equal(0f, player.velocity);
            });
        }

        [Fact]
        public void TheCameraFollowsInsideTheLevelAndThePlayerStaysInIt()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                CarsOf(scene).Clear();
                Player player = PlayerOf(scene);
                Viewport view = f.Game.GraphicsDevice.Viewport;

                player.position = new Vector2(5000, 5000);
                // In the middle of the level the camera centres on the player.
                f.Step(scene, 1);
                Assert.Equal(new Vector2(5000, 5000), scene.camera.cameraPosition);

                // Out of range on both axes: -300 is clamped to 0 and 20000 to the level's 10000.
                player.position = new Vector2(-300, 20000);
                f.Step(scene, 1);
                Assert.Equal(new Vector2(0, 10000), player.position);
                // The camera stops half a view (at zoom 0.8) inside the level's edges.
                Assert.Equal(new Vector2(view.Width / 2 / 0.8f, 10000 - view.Height / 2 / 0.8f), scene.camera.cameraPosition);
            });
        }

        [Fact]
        public void RAndFZoomOneStepAPressAndBStraightensTheView()
        {
            f.Run(() =>
            {
                Camera camera = new Camera(f.Game.GraphicsDevice.Viewport, 10000, 10000, 1, Vector2.Zero);
                PressKeys(Keys.R);
                // R held across two updates raises the zoom by a single 0.01 step to 0.81, so a
                // held key counts as one press.
                camera.Update();
                camera.Update();
                Assert.Equal(0.81f, camera.CameraZoom, 4);

                PressKeys(Keys.F);
                // F then takes it back down by one step to 0.80.
                camera.Update();
                Assert.Equal(0.80f, camera.CameraZoom, 4);

                // After cameraBump, a single update with B held leaves the rotation at 0.
                camera.cameraBump();
                PressKeys(Keys.B);
                camera.Update();
                Assert.Equal(0f, camera.CameraRotation);
            });
        }
    }
}
