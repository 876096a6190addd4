/*
 * Builds single objects directly, outside any scene, and checks each of them over a few updates: a
 * graph search, a missile's turn and end, a force lasting one update, beam particles, a bumped
 * building and a SceneObject made without a texture name. NewCamera gives each drawn object a
 * camera over a 10000 by 10000 world on the game's viewport. The graph and physics tests run
 * without the fixture's Run, while the rest make their objects inside it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SpriteMoveSep19.Physics;
using Xunit;
using static SpriteMoveSep19.Tests.GameFixture;

namespace SpriteMoveSep19.Tests
{
    /// <summary>
    /// Parts that no job starts yet: the graph search, the missile, forces, beams, a bumped
    /// building and the two-argument scene object.
    /// </summary>
    [Collection("Game")]
    public class UnstartedPartsTests
    {
        readonly GameFixture f;

        public UnstartedPartsTests(GameFixture fixture)
        {
            f = fixture;
        }

        Camera NewCamera()
        {
            return new Camera(f.Game.GraphicsDevice.Viewport, 10000, 10000, 1, Vector2.Zero);
        }

        [Fact]
        public void SearchReturnsTheFirstStepOfThePathToTheTarget()
        {
            Graph graph = new Graph();
            graph.Load();
            // A line 0-1-2-3 and a dead end 0-4, linked both ways.
            foreach (Point edge in new[] { new Point(0, 1), new Point(1, 2), new Point(2, 3), new Point(0, 4) })
            {
                graph.Connect(edge.X, edge.Y);
                // Connecting each pair in both directions lets every edge be walked either way.
                graph.Connect(edge.Y, edge.X);
            }
            // From 0 to 3 the first step is 1 and not the dead end 4; from 3 back to 0 the first
            // step is 2.
            Assert.Equal(1, graph.Search(0, 3));
            Assert.Equal(2, graph.Search(3, 0));
        }

        [Fact]
        public void AMissileTurnsTheShortWayRoundAndDiesAtItsEndPoint()
        {
            f.Run(() =>
            {
                // The end point lies 1000 units from the origin, at -170 degrees.
                Vector2 end = 1000 * new Vector2(MathF.Cos(MathHelper.ToRadians(-170)), MathF.Sin(MathHelper.ToRadians(-170)));
                Missile missile = new Missile(f.Game, "TankGun", NewCamera(), 0, Vector2.Zero, end);
                // At 170 degrees, the short way to -170 is 20 degrees up through 180, so one
                // update turns the missile by 4 to 174 instead of going down the 340-degree way.
                missile.rotation = 170;
                missile.Update(f.Tick());
                Assert.Equal(174, missile.rotation);

                // The missile gets up to 400 updates to reach its end point, where it must die
                // within 10 units of it.
                for (int i = 0; i < 400 && missile.isAlive; i++)
                {
                    missile.Update(f.Tick());
                }
                Assert.False(missile.isAlive);
                Assert.InRange(Vector2.Distance(end, missile.position), 0, 10);
            });
        }

        [Fact]
        public void AOneShotForceActsOnASingleUpdate()
        {
            PhysicsObject body = new PhysicsObject(1f);
            body.AddForce(new Force(1, new Vector2(10, 0)));
            body.Update(f.Tick());
            // X is 10 after one update and 0 again after a second, the pattern the test expects
            // from a force that acts on one update only.
            Assert.Equal(10, body.position.X, 3);
            body.Update(f.Tick());
            Assert.Equal(0, body.position.X, 3);
        }

        [Fact]
        public void BeamsAgeAndLeaveWithNoExplosionAround()
        {
            f.Run(() =>
            {
                ParticleSystem particles = new ParticleSystem(f.Game, NewCamera());
                particles.AddBeam(Vector2.Zero, new Vector2(100, 0), 0, 100, 1, 500, f.Tick());
                List<ParticleData> beams = Get<List<ParticleData>>(particles, "BeamParticleList");
                // Adding the beam puts 100 particles into the list.
                Assert.Equal(100, beams.Count);
                // A single update with the fixture's Tick(1) empties the list.
                particles.Update(f.Tick(1));
                Assert.Empty(beams);
            });
        }

        [Fact]
        public void ABumpedBuildingIsDrawnAndHitWhereItNowStands()
        {
            f.Run(() =>
            {
                building block = new building(f.Game, new Vector2(1000, 1000), NewCamera());
                // Look 5 is set so the expected bump result does not depend on whichever look the
                // building was given.
                Set(block, "look", 5);
                // Bumped from (1000, 900), 100 units above, the building moves 5 units away to
                // (1000, 1005), and its animation is drawn there.
                block.Bump(new Vector2(1000, 900));
                block.Update(f.Tick());
                Assert.Equal(new Vector2(1000, 1005), Get<Animation>(block, "buildingAnimation").Position);
                // 251 below the new centre, 256 below the old one; the radius is 251.1.
                Assert.True(block.boundingCircle.Intersects(new Vector2(1000, 1256)));
            });
        }

        [Fact]
        public void TheTwoArgumentSceneObjectLoadsTheTextureItIsLaterNamed()
        {
            f.Run(() =>
            {
                // Made with only the game and a camera, the object has no texture name until one
                // is set; LoadContent then loads Content/Police, the same instance that the
                // content manager returns for that name.
                SceneObject thing = new SceneObject(f.Game, NewCamera());
                thing.textureName = "Police";
                thing.LoadContent();
                Assert.Same(f.Game.Content.Load<Texture2D>("Content/Police"), thing.texture);
            });
        }
    }
}
