/*
 * Draws a small map panel in the top-left corner that shows each enemy and the player as dots.
 * World positions are divided by per-axis scale factors so they land inside the panel. Enemy dots
 * are rebuilt from the passed list on every Update, while the player's scaled position gets the
 * panel offset added at draw time. LoadContent must run before Draw, because the dot textures are
 * loaded there.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteMoveSep19
{
    class MiniMap : UIObject
    {
        Texture2D dot;
        Texture2D PDot;
        Rectangle miniMapRec;
        int miniMapWidth;
        int miniMapHeight;
        float XScale;
        float YScale;
        Vector2 playerPosition;

        public Rectangle MiniMapRec
        {
            get { return miniMapRec; }
            set { miniMapRec = value; }
        }
        //List of positions for the objects on the mini-map
        List<Vector2> MiniMapObjectPositionList = new List<Vector2>();

        public MiniMap(Game _game, string _textureName, Rectangle SceneSize,List<Police> enemyList)
            : base(_game, _textureName, 0.5f)
        {
            miniMapHeight = 225;
            miniMapWidth = 266;
            miniMapRec = new Rectangle(10, 10,
                miniMapWidth,
                miniMapHeight);
            // The scale is kept fractional, so the whole scene fits the panel. A 10000-wide scene
            // over 266 pixels gives about 37.6, and 10000 over 225 about 44.4.
            XScale = (float)SceneSize.Width / miniMapWidth;
            YScale = (float)SceneSize.Height / miniMapHeight;
            // Gives the base object the panel's rectangle.
            rec = miniMapRec;
            SortNewList(enemyList);
        }

        public override void LoadContent()
        {
            dot = game.Content.Load<Texture2D>("Images/circle");
            PDot = game.Content.Load<Texture2D>("Images/PlayerCircle");
            base.LoadContent();
        }

        private void SortNewList(List<Police> enemyList)
        {
            MiniMapObjectPositionList.Clear();
            Vector2 posToDraw;
            foreach (Police enemy in enemyList)
            {
                posToDraw = Vector2.Zero;
                // A world point at (5000,5000) in a 10000 by 10000 scene maps to about (143,
                // 122.5).
                posToDraw.X = enemy.position.X/XScale + miniMapRec.X;
                posToDraw.Y = enemy.position.Y/YScale + miniMapRec.Y;
                MiniMapObjectPositionList.Add(posToDraw);
            }
        }

        public void Update(GameTime gameTime, List<Police> enemList, Vector2 PlayerPos)
        {
            SortNewList(enemList);
            // Stored without the panel offset, which Draw adds.
            playerPosition.X = PlayerPos.X / XScale;
            playerPosition.Y = PlayerPos.Y / YScale;
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
            // Uses its own screen-space batch with no camera matrix, so the dots stay fixed on
            // screen; each dot is 10 by 10 with its top-left corner at the mapped point.
            spriteBatch.Begin();
            foreach (Vector2 pos in MiniMapObjectPositionList)
            {
                spriteBatch.Draw(dot,new Rectangle((int)pos.X,(int)pos.Y,10,10),Color.White);
            }
            spriteBatch.Draw(PDot, new Rectangle((int)playerPosition.X+miniMapRec.X, (int)playerPosition.Y+miniMapRec.Y, 10, 10), Color.White);
            spriteBatch.End();
        }
    }
}
