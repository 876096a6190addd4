using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SpriteMoveSep19
{
    /// <summary>
    /// Base for drawable world objects: holds position, heading in degrees, speed, a bounding
    /// circle and a transform used with the camera matrix.
    /// </summary>
    class SceneObject
    {
        /// <summary>
        /// Texture is loaded by the constructors and again by LoadContent from textureName.
        /// </summary>
        public Texture2D texture;   //textuer name
        public Vector2 position;    //postion on map
        public Vector2 origin = Vector2.Zero;//null any rotation locaiton
        public bool isAlive = true;
        public float velocity = 0;
        public Matrix matrix;
        public float rotation = 0f;
        public float angle = 0;
        public float scale = 1f;
        public Rectangle bounds;//collitions
        public BoundingCircle boundingCircle;
        public String textureName;
        public KeyboardState oldState;
        public MouseState oldMouseState;
        public Camera camera;
        public SpriteFont font;
        SoundEffect bgEffect;
        public SoundEffectInstance instance;
        public Game game;
        /// <summary>
        /// Period in seconds for timed work in subclasses; timer counts down from it.
        /// </summary>
        public const float TIMER = 0.25f;//for every 1/4 sec
        public float timer = TIMER;//so first tick

        public SceneObject(Game _game, String _textureName, Vector2 Position, Camera _camera, String messege)
        {
            // Texture name
            game = _game;
            textureName = _textureName;
            texture = game.Content.Load<Texture2D>("Content/building1");
            camera = _camera;
            position = Position;
            bgEffect = game.Content.Load<SoundEffect>("sound/TankFire");
            instance = bgEffect.CreateInstance();
            instance.IsLooped = false;

            //Bounding circel
            boundingCircle = new BoundingCircle(position, texture.Width / 2 * scale);
        }
        public SceneObject(Game game, Camera _camera)
        {
            // No texture name is given, so like the other constructor this loads a fixed texture
            // until LoadContent loads the one textureName names.
            this.game = game;
            texture = game.Content.Load<Texture2D>("Content/building1");
            camera = _camera;
        }

        public virtual void Initialize()
        {

        }
        public virtual void LoadContent()
        {
            texture = game.Content.Load<Texture2D>("Content/" + textureName);    //loads the texture based upon the string text passed in alone
            origin.X = texture.Width / 2;   //updates origin in for the rotation, position
            origin.Y = texture.Height / 2;
        }

        public virtual void Update(GameTime gameTime)    //perform updates on this
        {
            // Rotation is held in degrees and converted here, so velocity moves the object that
            // many pixels per update along its heading; at rotation 90 it moves straight down the
            // screen.
            position.X += velocity * (float)Math.Cos(MathHelper.ToRadians(rotation));
            position.Y += velocity * (float)Math.Sin(MathHelper.ToRadians(rotation));

            // The circle is rebuilt every update from the current position and scale.
            boundingCircle = new BoundingCircle(position, texture.Width / 2 * scale);

            // Scale first, then rotate, then translate, so the sprite turns about its own origin
            // before being placed in the world.
            matrix = Matrix.CreateScale(scale) * Matrix.CreateRotationZ(MathHelper.ToRadians(rotation)) * Matrix.CreateTranslation(position.X, position.Y, 0);

            UpdateInput(gameTime);
        }
        public virtual void UpdateInput(GameTime gameTime)
        {

        }

        public virtual void Draw(SpriteBatch spriteBatch)   //draw the sceneobject
        {
            //Draws the re Player
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null, matrix * camera.transformMatrix);
            
            if (isAlive)
            {
                // The matrix already holds the scale, rotation and position.
                spriteBatch.Draw(texture, Vector2.Zero, null, Color.White, 0f, origin, 1f, SpriteEffects.None, 0);
            }

            spriteBatch.End();
        }



    }
}
