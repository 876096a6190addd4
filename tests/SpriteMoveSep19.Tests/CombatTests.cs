/*
 * Tests how the player's turret aims and how the two guns fire, heat up and cool down, and what
 * shells and laser hits do to police cars. Each test hands its body to the game thread through
 * f.Run and builds a fresh level with NewScene. Keys are held with PressKeys and the real left
 * button with LeftButton, and the scene is then stepped at 1/60 s a frame. Where cars would get in
 * the way, their list is emptied first.
 */
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static SpriteMoveSep19.Tests.GameFixture;

namespace SpriteMoveSep19.Tests
{
    /// <summary>
    /// Aiming, the two guns, heat, and what shells and the laser do to police cars.
    /// </summary>
    [Collection("Game")]
    public class CombatTests
    {
        readonly GameFixture f;

        public CombatTests(GameFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// A full click takes two frames, one with the button down and one with it up, so the scene
        /// sees one press and one release for each call.
        /// </summary>
        void Click(Scene scene)
        {
            f.LeftButton(true);
            f.Step(scene, 1);
            f.LeftButton(false);
            f.Step(scene, 1);
        }

        [Fact]
        public void TheTurretFollowsTheMouse()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                // Empties the scene's own list of cars, so no police car moves or collides during
                // the stepped frames.
                CarsOf(scene).Clear();
                Player player = PlayerOf(scene);
                // The middle of the 10000 by 10000 level, far from the edges where the camera
                // would stop following.
                player.position = new Vector2(5000, 5000);

                foreach (Point mouse in new[] { new Point(900, 500), new Point(600, 700) })
                {
                    Mouse.SetPosition(mouse.X, mouse.Y);
                    f.LeftButton(false);
                    f.Step(scene, 5);
                    // The world point under the mouse, as the camera shows it.
                    MouseState state = Mouse.GetState();
                    Vector2 target = Vector2.Transform(new Vector2(state.X, state.Y), Matrix.Invert(scene.camera.transformMatrix));
                    Vector2 aim = target - player.position;
                    // Compares degrees to one decimal place; Y grows downward, so a target
                    // straight to the right gives 0 and one straight below gives 90.
                    Assert.Equal(MathHelper.ToDegrees((float)System.Math.Atan2(aim.Y, aim.X)), player.gun.rotation, 1);
                }
            });
        }

        [Fact]
        public void TwoFiresABoltOneAShellAndAHotGunCannotFire()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                CarsOf(scene).Clear();
                Player player = PlayerOf(scene);
                TankGun gun = player.gun;
                f.Step(scene, 1);

                // Key 2 switches the gun to the laser; one click adds a bolt and no shell, and
                // leaves the heat at 99, the cap.
                PressKeys(Keys.D2);
                f.Step(scene, 1);
                Assert.Equal(GunState.Laser, gun.gunstate);
                Click(scene);
                Assert.Single(gun.ListOfBolts);
                Assert.Empty(gun.ListOfBullets);
                Assert.Equal(99, player.heatBar.heatAmount);

                // With the heat at 99 a second click fires nothing, so there is still just one
                // bolt.
                Click(scene);
                Assert.Single(gun.ListOfBolts);

                // Cools 10 a quarter second: 99 is gone in 2.5 seconds.
                PressKeys(Keys.D1);
                // The 160 frames come to about 2.67 s, a little more than the 2.5 s needed; key 1
                // switches back to shells at the same time.
                f.Step(scene, 160);
                Assert.Equal(GunState.Shell, gun.gunstate);
                Assert.Equal(0, player.heatBar.heatAmount);
                Click(scene);
                // A shell from cold adds 33 heat, and the bolt fired earlier is still in its list
                // after all these frames.
                Assert.Single(gun.ListOfBullets);
                Assert.Single(gun.ListOfBolts);
                Assert.Equal(33, player.heatBar.heatAmount);
            });
        }

        [Fact]
        public void HeatIsAddedUpToSeventyNineCappedAtNinetyNineAndCoolsToZero()
        {
            f.Run(() =>
            {
                HeatBar heat = PlayerOf(f.NewScene()).heatBar;
                heat.heatAmount = 80;
                // AddHeat only adds while the heat is at most 79: 80 stays at 80, while 79 plus 33
                // would be 112 and is capped at 99.
                heat.AddHeat(33);
                Assert.Equal(80, heat.heatAmount);
                heat.heatAmount = 79;
                heat.AddHeat(33);
                Assert.Equal(99, heat.heatAmount);

                heat.heatAmount = 76;
                // 0.26 s crosses one quarter-second step, so 76 cools by 10 to 66; the further 0.1
                // s does not reach the next step.
                heat.Update(f.Tick(0.26), f.Game, Vector2.Zero);
                Assert.Equal(66, heat.heatAmount);
                Assert.True(heat.canFire);
                heat.Update(f.Tick(0.1), f.Game, Vector2.Zero);
                Assert.Equal(66, heat.heatAmount);

                heat.heatAmount = 77;
                // Starting from 77 leaves canFire false after one step, while starting from 76
                // left it true.
                heat.Update(f.Tick(0.26), f.Game, Vector2.Zero);
                Assert.False(heat.canFire);

                heat.heatAmount = 5;
                // Cooling stops at 0 and does not go down to -5.
                heat.Update(f.Tick(0.26), f.Game, Vector2.Zero);
                Assert.Equal(0, heat.heatAmount);
            });
        }

        [Fact]
        public void AShellInACarCostsItFiveWithAnExplosionAndIsRemoved()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                Player player = PlayerOf(scene);
                Police car = CarsOf(scene)[0];
                player.gun.ListOfBullets.Add(new Bullet(f.Game, "bullet", scene.camera, 0, car.position));

                // A shell placed right on the car hits on the first collision check, which costs
                // the car 5 health and takes the shell out of the gun's list.
                scene.UpdateBulletCollision(f.Tick());
                Assert.Equal(95, car.HP.healthAmount);
                Assert.Empty(player.gun.ListOfBullets);
                // The hit effect belongs to the scene's particle system and not to the car's; one
                // update later it holds 30 particles.
                ParticleSystem explosion = Get<ParticleSystem>(scene, "PS");
                explosion.Update(f.Tick());
                Assert.Equal(30, explosion.count);
                Assert.Equal(SoundState.Playing, Get<SoundEffectInstance>(scene, "MetalHitEffectInstance").State);
            });
        }

        [Fact]
        public void ALaserClickOnACarRingsItAndFreezesItForTheOrbsThreeSeconds()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                Player player = PlayerOf(scene);
                Police car = CarsOf(scene)[0];
                // The scene's live list, so its count follows each orb the scene adds or removes.
                IList orbs = Get<IList>(scene, "orbList");
                PressKeys(Keys.D2);
                f.Step(scene, 1);
                // Lets go of every key, so that from here on only the mouse acts.
                PressKeys();

                // With worldPosition on the car and the button held, a single collision check
                // rings the car with one orb and takes 50 of its health.
                player.worldPosition = car.position;
                f.LeftButton(true);
                scene.UpdateBulletCollision(f.Tick());
                f.LeftButton(false);
                Assert.Equal(1, orbs.Count);
                Assert.Equal(50, car.HP.healthAmount);

                Vector2 frozenAt = car.position;
                // 170 frames come to about 2.83 s, which is still inside the 3 s freeze, so the
                // car has not moved and the orb is still there.
                f.Step(scene, 170);
                Assert.Equal(frozenAt, car.position);
                Assert.Equal(1, orbs.Count);

                // 185 frames come to about 3.08 s, and by then the orb is gone; two more frames
                // are enough for the car to move again.
                f.Step(scene, 15);
                Assert.Empty(orbs);
                f.Step(scene, 2);
                Assert.NotEqual(frozenAt, car.position);
            });
        }
    }
}
