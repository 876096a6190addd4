using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;

namespace SpriteMoveSep19
{
    /// <summary>
    /// Reads the level layout from Content/Map.txt: one character a cell, one cell to 500 world
    /// units, so the cell at column c, row r stands at (c * 500, r * 500). '.' is empty, 'B' a
    /// building, 'P' a police car and 'D' a beer.
    /// </summary>
    static class MapManager
    {
        const int CELL_SIZE = 500;

        static List<Vector2> enemyPos = new List<Vector2>();
        static List<Vector2> pickups = new List<Vector2>();
        static List<Vector2> buildingPos = new List<Vector2>();

        /// <summary>
        /// Fills the three lists afresh, so a second call does not add to the first.
        /// </summary>
        public static void Load()
        {
            enemyPos = new List<Vector2>();
            pickups = new List<Vector2>();
            buildingPos = new List<Vector2>();

            using (StreamReader reader = new StreamReader(TitleContainer.OpenStream("Content/Map.txt")))
            {
                string line;
                int row = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    for (int column = 0; column < line.Length; column++)
                    {
                        Vector2 cellPosition = new Vector2(column, row) * CELL_SIZE;
                        if (line[column] == 'B') buildingPos.Add(cellPosition);
                        else if (line[column] == 'P') enemyPos.Add(cellPosition);
                        else if (line[column] == 'D') pickups.Add(cellPosition);
                    }
                    row++;
                }
            }
        }

        public static List<Vector2> getEnemyPos()
        {
            return enemyPos;
        }

        public static List<Vector2> pickupList()
        {
            return pickups;
        }

        public static List<Vector2> getBuildingPos()
        {
            return buildingPos;
        }
    }
}
