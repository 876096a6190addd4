/*
 * Base for screen-space UI sprites. LoadContent loads "UITexture/" + textureName and centres the
 * origin. Update reads the texture, so it needs LoadContent first; it rebuilds bounds from
 * position and texture size, builds a scale, rotation (in degrees) and translation matrix, and
 * then calls the UpdateInput hook for subclasses. Draw stretches the texture over rec, a public
 * field that this class leaves to callers, at alphaValue opacity.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SpriteMoveSep19 {
    class UIObject {
        
        public Texture2D texture;

        public Vector2 position;

        float alphaValue = 1.0f;

        public float scale = 1.0f, rotation = 0.0f;
        public Vector2 origin = Vector2.Zero;

        public Matrix matrix;
        
        public string textureName;
        public Game game;

        public Rectangle bounds, rec;

        public UIObject(Game _game, string _textureName, float _alaphaValue)
        {
            textureName = _textureName;
            game = _game;
            alphaValue = _alaphaValue;
        }
        public virtual void Initalize() {

        }
        public virtual void LoadContent()
        {
            texture = game.Content.Load<Texture2D>("UITexture/" + textureName);

            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        
        }
        public virtual void Update(GameTime gameTime)
        {
            bounds = new Rectangle((int)position.X, (int)position.Y, texture.Width, texture.Height);
            // XNA multiplies row vectors on the left, so this applies scale first, then rotation,
            // then the move to position.
            matrix = Matrix.CreateScale(scale) * Matrix.CreateRotationZ(MathHelper.ToRadians(rotation)) * Matrix.CreateTranslation(position.X, position.Y, 0);
            UpdateInput(gameTime);
        }

        public virtual void UpdateInput(GameTime gameTime)
        {

        }
        
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            spriteBatch.Draw(texture, rec, Color.White * alphaValue);
            spriteBatch.End();
        }
    }
}
