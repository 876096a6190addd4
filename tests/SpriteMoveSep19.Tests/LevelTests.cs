/*
 * Checks the level that is built from Content/Map.txt and the rules a Scene applies on each step:
 * beer pickups, the EventManager's zoom and drunk events, buses, health and lives, buildings and
 * the minimap. Most tests take a new scene from the fixture, hold keys with PressKeys and move the
 * scene on with Step. Several tests clear the police list first, so chasing cars cannot change
 * health or position while another rule is checked. Private lists and fields are reached by name
 * through Get.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SpriteMoveSep19.AiCars;
using Xunit;
using static SpriteMoveSep19.Tests.GameFixture;

namespace SpriteMoveSep19.Tests
{
    /// <summary>
    /// The level's map, beer and drunkenness, the bus, health and lives, and the minimap.
    /// </summary>
    [Collection("Game")]
    public class LevelTests
    {
        readonly GameFixture f;

        public LevelTests(GameFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void TheMapPlacesEachCellOnceAndTheSceneBuildsThemAll()
        {
            f.Run(() =>
            {
                string map = File.ReadAllText("Content/Map.txt");
                MapManager.Load();
                // Load runs twice, and the counts still matching the map show that a second load
                // does not add the cells again.
                MapManager.Load();
                // Each P, D and B character in the map file stands for one police car, beer and
                // building.
                Assert.Equal(map.Count(c => c == 'P'), MapManager.getEnemyPos().Count);
                Assert.Equal(map.Count(c => c == 'D'), MapManager.pickupList().Count);
                Assert.Equal(map.Count(c => c == 'B'), MapManager.getBuildingPos().Count);
                // Column 3 of row 9, column 1 of row 8 and column 2 of row 1, 500 units a cell.
                Assert.Contains(new Vector2(1500, 4500), MapManager.getEnemyPos());
                Assert.Contains(new Vector2(500, 4000), MapManager.pickupList());
                Assert.Contains(new Vector2(1000, 500), MapManager.getBuildingPos());

                Scene scene = f.NewScene();
                // A new scene must build one object for every position MapManager reports.
                Assert.Equal(MapManager.getEnemyPos().Count, CarsOf(scene).Count);
                Assert.Equal(MapManager.pickupList().Count, Get<List<beer>>(scene, "listOfBeer").Count);
                Assert.Equal(MapManager.getBuildingPos().Count, Get<List<building>>(scene, "listOfbuildings").Count);
            });
        }

        [Fact]
        public void DrivingOverABeerCollectsItOnceAndRaisesTheZoom()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                List<beer> beers = Get<List<beer>>(scene, "listOfBeer");
                beer drink = beers[0];
                int count = beers.Count;
                // The player is put right on the first beer, so one step is enough to pick it up.
                PlayerOf(scene).position = drink.position;

                f.Step(scene, 1);
                Assert.Equal(count - 1, beers.Count);
                Assert.DoesNotContain(drink, beers);
                // Collecting the beer raises the camera zoom to just below 1.0, and a second step
                // leaving it in that range shows the beer was counted only once.
                Assert.InRange(scene.camera.CameraZoom, 0.99f, 1.0f);
                f.Step(scene, 1);
                Assert.InRange(scene.camera.CameraZoom, 0.99f, 1.0f);
            });
        }

        [Fact]
        public void TheTopSpeedIsSetAndTheZoomSobersBackToPointEight()
        {
            f.Run(() =>
            {
                Player player = PlayerOf(f.NewScene());
                EventManager events = new EventManager();
                events.SetPlayer(player);

                // At the sober zoom of 0.8, Update returns the zoom unchanged and sets the
                // player's top speed.
                Assert.Equal(0.8f, events.Update(0.8f));
                Assert.True(player.m_speed > 0);
                // From 1.2 the returned zoom comes down toward 0.8 without reaching it in one
                // call.
                float zoom = events.Update(1.2f);
                Assert.True(zoom < 1.2f && zoom > 0.8f);
                // A zoom already below 0.8, such as 0.5, comes back as it is.
                Assert.Equal(0.5f, events.Update(0.5f));
            });
        }

        [Fact]
        public void ADrunkPlayerSoonPukesOrFallsOverAndCannotSteerMeanwhile()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                // The police are cleared so that no chasing car hits or turns the player while the
                // steering is checked.
                CarsOf(scene).Clear();
                Player player = PlayerOf(scene);
                EventManager events = new EventManager();
                events.SetPlayer(player);

                // Ten thousand updates at the sober zoom must bring neither pukes nor a fall.
                for (int i = 0; i < 10000; i++)
                {
                    events.Update(0.8f);
                }
                Assert.False(player.m_pukes || player.m_fellOver);

                // At zoom 2.0 an event is expected within 5000 updates, and the loop stops at the
                // first one.
                for (int i = 0; i < 5000 && !(player.m_pukes || player.m_fellOver); i++)
                {
                    events.Update(2.0f);
                }
                Assert.True(player.m_pukes || player.m_fellOver);
                Assert.True(player.m_debuffTime > 0);
                // Falling over tilts the camera by 3 degrees, while puking leaves it level.
                Assert.Equal(player.m_fellOver ? MathHelper.ToRadians(3) : 0f, scene.camera.CameraRotation);

                // With 10 debuff left and A held, five steps leave the rotation at 0 because
                // steering is blocked; after ten more steps the effect has ended and A turns the
                // player to a negative rotation.
                player.m_debuffTime = 10;
                PressKeys(Keys.A);
                f.Step(scene, 5);
                Assert.Equal(0f, player.rotation);
                f.Step(scene, 10);
                Assert.False(player.m_pukes || player.m_fellOver);
                Assert.True(player.rotation < 0);
            });
        }

        [Fact]
        public void TheBusServesItsStopsAndOneEPressBoardsAndTheNextLeaves()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                CarsOf(scene).Clear();
                Player player = PlayerOf(scene);
                Bus bus = Get<List<Bus>>(scene, "m_buses")[0];

                // From Idle it turns toward its next node, (500, 4500).
                f.Step(scene, 1);
                Assert.Equal(Bus.State.Moves, bus.m_state);
                // The expected heading is Atan2(1000, -500) in degrees, about 116.57, checked to
                // two decimal places.
                Assert.Equal(MathHelper.ToDegrees((float)System.Math.Atan2(1000, -500)), bus.rotation, 2);

                StepUntil(scene, () => bus.m_state == Bus.State.StoppedToServe);
                // The stop it serves is at (3500, 4500), and the bus halts within the node's
                // trigger zone of that point.
                Assert.True(Vector2.Distance(bus.position, new Vector2(3500, 4500)) < BusNode.s_triggerZone);

                player.position = bus.position;
                PressKeys(Keys.E);
                // Holding E for four steps must still leave the player aboard, so a key that stays
                // held counts as one press.
                f.Step(scene, 4);
                // Releasing every key here makes the next E a fresh press.
                PressKeys();
                Assert.True(player.m_inABus);
                Assert.True(bus.m_isPlayerIn);

                StepUntil(scene, () => bus.m_state == Bus.State.Moves);
                f.Step(scene, 60);
                // Sixty steps into the ride the player is within 5 units of the bus, so the bus
                // carries the player with it.
                Assert.True(Vector2.Distance(bus.position, player.position) <= 5);

                StepUntil(scene, () => bus.m_state == Bus.State.StoppedToServe);
                // At the next stop, a new E press takes the player off the bus.
                PressKeys(Keys.E);
                f.Step(scene, 1);
                Assert.False(player.m_inABus);
                Assert.False(bus.m_isPlayerIn);
            });
        }

        /// <summary>
        /// Steps the scene one frame at a time until done holds, for at most 2000 steps, and then
        /// asserts it, so a state that never comes fails the test instead of looping forever.
        /// </summary>
        void StepUntil(Scene scene, System.Func<bool> done)
        {
            for (int i = 0; i < 2000 && !done(); i++)
            {
                f.Step(scene, 1);
            }
            Assert.True(done());
        }

        [Fact]
        public void TCostsTenAndAtZeroHealthThePlayerRespawnsWithALifeLess()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                CarsOf(scene).Clear();
                Player player = PlayerOf(scene);
                // T held over three steps takes 10 health only once, from 100 to 90.
                PressKeys(Keys.T);
                f.Step(scene, 3);
                Assert.Equal(90, player.HP.healthAmount);

                player.HP.healthAmount = 0;
                // At zero health, one step respawns the player at (5000, 5000) with full health
                // and one life fewer, and the game goes on.
                f.Step(scene, 1);
                Assert.Equal(new Vector2(5000, 5000), player.position);
                Assert.Equal(100, player.HP.healthAmount);
                Assert.Equal(2, player.Lives);
                Assert.False(scene.isOver);
            });
        }

        [Fact]
        public void TheHealthBarShowsTheBandOfTheHealthBeforeEachHit()
        {
            f.Run(() =>
            {
                HealthBar bar = PlayerOf(f.NewScene()).HP;
                // The texture is split into four strips of equal height, one for each band of
                // health.
                int strip = bar.texture.Height / 4;
                // Each pair is the health before the hit and the band expected, picked on either
                // side of a band edge: 75 still shows band 0 but 70 shows band 1, 50 shows band 1
                // and 49 band 2, and 25 shows band 2 and 24 band 3.
                int[,] healthAndBand = { { 80, 0 }, { 75, 0 }, { 70, 1 }, { 50, 1 }, { 49, 2 }, { 25, 2 }, { 24, 3 } };
                for (int i = 0; i < healthAndBand.GetLength(0); i++)
                {
                    bar.healthAmount = healthAndBand[i, 0];
                    bar.Damage(10);
                    // The band comes from the health before the 10 damage: for 49 the rectangle's
                    // Y is two strips down, although the health ends at 39.
                    Assert.Equal(healthAndBand[i, 1] * strip, Get<Rectangle>(bar, "visableRectangle").Y);
                    Assert.Equal(healthAndBand[i, 0] - 10, bar.healthAmount);
                }
            });
        }

        [Fact]
        public void ABuildingHoldsASoberPlayerAtItsEdge()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                CarsOf(scene).Clear();
                // The beer is cleared as well, so the player stays sober at zoom 0.8 and drives at
                // the sober top speed.
                Get<List<beer>>(scene, "listOfBeer").Clear();
                Player player = PlayerOf(scene);
                building block = Get<List<building>>(scene, "listOfbuildings")[0];
                // The player starts 400 units from the block, to its left, at rotation 0 and
                // drives with W held for 240 steps.
                player.position = block.position - new Vector2(400, 0);
                player.rotation = 0;

                PressKeys(Keys.W);
                f.Step(scene, 240);
                // Held at top speed against it, the player gets no further in than one bump.
                Assert.Equal(0.8f, scene.camera.CameraZoom);
                // The 5-unit slack allows for a single bump inside the sum of the two radii.
                Assert.True(Vector2.Distance(player.position, block.position) >= block.boundingCircle.Radius + player.boundingCircle.Radius - 5);
            });
        }

        [Fact]
        public void TheMinimapDotsFollowThePoliceAndThePlayer()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                Player player = PlayerOf(scene);
                List<Police> cars = CarsOf(scene);
                object miniMap = Get<object>(Get<object>(scene, "uiManager"), "miniMap");
                List<Vector2> dots = Get<List<Vector2>>(miniMap, "MiniMapObjectPositionList");

                // Two rounds of 30 steps check that the dots are refreshed as things move, not set
                // only once.
                for (int round = 0; round < 2; round++)
                {
                    f.Step(scene, 30);
                    // 10000 world units over the 266 by 225 pixel panel at (10, 10).
                    Assert.Equal(cars.Count, dots.Count);
                    // A car at (1500, 4500) would give 1500 * 266 / 10000 + 10 = 49.9 and 4500 *
                    // 225 / 10000 + 10 = 111.25.
                    Assert.Equal(cars[0].position.X * 266 / 10000 + 10, dots[0].X, 0.01f);
                    Assert.Equal(cars[0].position.Y * 225 / 10000 + 10, dots[0].Y, 0.01f);
                    Vector2 playerDot = Get<Vector2>(miniMap, "playerPosition");
                    // Unlike the car dots, the player's dot has no 10-pixel offset.
                    Assert.Equal(player.position.X * 266 / 10000, playerDot.X, 0.01f);
                    Assert.Equal(player.position.Y * 225 / 10000, playerDot.Y, 0.01f);
                }
            });
        }
    }
}
