/*
 * Builds a scene through the fixture, steps it and checks how police cars act against the player
 * and the buildings: chasing and contact damage, a car being destroyed and removed, and being
 * pushed away from a building. Kills and score are read from the player. The car list under test
 * is the scene's own, so a car the scene removes disappears from it directly.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;
using static SpriteMoveSep19.Tests.GameFixture;

namespace SpriteMoveSep19.Tests
{
    /// <summary>
    /// Police cars chasing, touching, dying and bouncing off buildings, as Scene joins them.
    /// </summary>
    [Collection("Game")]
    public class PoliceTests
    {
        readonly GameFixture f;

        public PoliceTests(GameFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void PoliceCloseInOnThePlayerAndContactCostsHealth()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                Player player = PlayerOf(scene);
                // The car that starts at map position (1500, 4500) is picked by position, so the
                // test does not depend on list order.
                Police car = CarsOf(scene).Find(p => p.position == new Vector2(1500, 4500));
                float distance = Vector2.Distance(car.position, player.position);
                f.Step(scene, 30);
                // Thirty steps must close the gap by more than 100 units.
                Assert.True(Vector2.Distance(car.position, player.position) < distance - 100);

                // With the car 20 units from the player, one step of contact costs exactly 1
                // health.
                car.position = player.position + new Vector2(20, 0);
                int health = player.HP.healthAmount;
                f.Step(scene, 1);
                Assert.Equal(health - 1, player.HP.healthAmount);
            });
        }

        [Fact]
        public void ADestroyedCarExplodesOnceLeavesAndStaysInKillsAndScore()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                Player player = PlayerOf(scene);
                List<Police> cars = CarsOf(scene);
                Police car = cars[0];
                // Zero health kills the car on the next step, adding one kill and 100 score.
                car.HP.healthAmount = 0;
                f.Step(scene, 1);
                Assert.True(car.isKilled);
                Assert.False(car.isAlive);
                Assert.Equal(1, player.Kills);
                Assert.Equal(100, player.Score);

                Vector2 wreck = car.position;
                // For 40 steps the wreck stays in the list at the same place while its explosion
                // runs.
                f.Step(scene, 40);
                Assert.Contains(car, cars);
                Assert.False(car.explosionIsOver);
                Assert.Equal(wreck, car.position);

                // The explosion's particles live a second.
                f.Step(scene, 30);
                Assert.True(car.explosionIsOver);
                Assert.DoesNotContain(car, cars);
                // One more step after the car is gone must not count it a second time.
                f.Step(scene, 1);
                Assert.Equal(1, player.Kills);
                Assert.Equal(100, player.Score);
            });
        }

        [Fact]
        public void BuildingsHaveLooksOneToFiveAndThePlayerAndCarsBounceOffThem()
        {
            f.Run(() =>
            {
                Scene scene = f.NewScene();
                List<building> buildings = Get<List<building>>(scene, "listOfbuildings");
                Assert.All(buildings, b => Assert.InRange(Get<int>(b, "look"), 1, 5));

                Vector2 block = buildings[0].position;
                Player player = PlayerOf(scene);
                Police car = CarsOf(scene)[0];
                // The player starts 100 units right of the building's centre and the car 100 units
                // left of it; one step moves each to 105 units from the centre, checked to three
                // decimals.
                player.position = block + new Vector2(100, 0);
                car.position = block - new Vector2(100, 0);
                f.Step(scene, 1);
                Assert.Equal(block.X + 105, player.position.X, 3);
                Assert.Equal(block.X - 105, car.position.X, 3);
            });
        }
    }
}
