/*
 * Wraps the mini-map: it passes in the enemy list, the player's position and the fixed world size,
 * and forwards initialization, content loading, updates and drawing.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteMoveSep19
{
    class UIManager
    {
        Rectangle screenFrame;
        Game game;
        MiniMap miniMap;
        Rectangle miniMapRec;
        List<Police> listOfEnemies = new List<Police>();
        public UIManager(Game _game,List<Police> _listOfEnemies)
        {
            game = _game;
            listOfEnemies = _listOfEnemies;
            // World size in world units; Player clamps its position to the same 0 to 10000 range.
            screenFrame = new Rectangle(0, 0, 10000, 10000);
            miniMap = new MiniMap(_game, "desertTexture", screenFrame,listOfEnemies);        
            miniMapRec = miniMap.MiniMapRec;
        }
        public void Initalize()
        {
            miniMap.Initalize();
        }
        public void LoadContent()
        {
            miniMap.LoadContent();
        }

        public void Update(GameTime gameTime, Player player, List<Police> _listOfEnemies)
        {
            // Replaces the stored list on each update with the caller's current one before the
            // mini-map rebuilds its dots.
            listOfEnemies = _listOfEnemies;
            miniMap.Update(gameTime,listOfEnemies,player.position);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            miniMap.Draw(spriteBatch);
        }
    }
}
