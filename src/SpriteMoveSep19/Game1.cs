using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SpriteMoveSep19
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        private enum GameState
        {
            StartMenu = 0,
            Loading, Playing, Paused, End
        };

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        Scene levelOne;
        Viewport viewport;

        Vector2 startButtonPosition; //var for start button
        Vector2 exitButtonPosition;
        Vector2 resumeButtonPosition;

        Texture2D startButton;
        Texture2D exitButton;
        Texture2D pauseButton;
        Texture2D resumeButton;
        Texture2D loadingScreenTexture;
        Texture2D loadingScreenIcon;
        Animation loadingScreenAnimation;
        Texture2D pauseScreenTexture;
        Texture2D pauseScreenButton;

        GameState gameState; //initialized when the game is played 

        Thread backgroundThread;

        Texture2D startScreen; //variable for textures

        bool isLoading = false;

        MouseState mouseState;
        MouseState previousMouseState;
        SoundEffect bgEffect;
        SoundEffectInstance instance;


        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // The back buffer size also places the menu buttons below and the full-screen
            // backgrounds.
            graphics.PreferredBackBufferWidth = 1280;  // set this value to the desired width of your window
            graphics.PreferredBackBufferHeight = 1024;   // set this value to the desired height of your window
            Content.RootDirectory = "Content";

            IsMouseVisible = true; //shows where the mouse is at all times

            graphics.IsFullScreen = true; //Full Screen

            startButtonPosition = new Vector2(graphics.PreferredBackBufferWidth - 600, graphics.PreferredBackBufferHeight - 350);
            exitButtonPosition = new Vector2(graphics.PreferredBackBufferWidth - 600, graphics.PreferredBackBufferHeight - 200);

            // Loaded in the constructor rather than LoadContent; it plays looped only while on the
            // start menu.
            bgEffect = Content.Load<SoundEffect>("sound/MenuSound");
            instance = bgEffect.CreateInstance();
            instance.IsLooped = true; // Play the sound forever
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Level size of 10000 by 10000.
            levelOne = new Scene(this, 10000, 10000, "Level");

            gameState = GameState.StartMenu;

            spriteBatch = new SpriteBatch(GraphicsDevice);

            viewport = graphics.GraphicsDevice.Viewport;

            mouseState = Mouse.GetState();
            previousMouseState = mouseState;

            base.Initialize();
        }

        /// <summary>
        /// Called when graphics resources need to be unloaded. Override this method
        /// to unload any game-specific graphics resources.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            TextureManager.Load(Content);
            startScreen = Content.Load<Texture2D>("UITexture/startScreen");
            startButton = Content.Load<Texture2D>("UITexture/start");
            exitButton = Content.Load<Texture2D>("UITexture/exit");
            loadingScreenTexture = Content.Load<Texture2D>("UITexture/LoadingScreen");
            loadingScreenIcon = Content.Load<Texture2D>("UITexture/LoadingCircle");


            // Eight frames laid out in one row, shown at 5 frames per second.
            loadingScreenAnimation = new Animation(loadingScreenIcon, 8, 1, 0, 1, new Vector2(GraphicsDevice.Viewport.Width - 500, GraphicsDevice.Viewport.Height - 280));
            loadingScreenAnimation.AddAnimation("first", 1);
            loadingScreenAnimation.AnimationRunning = "first";
            loadingScreenAnimation.isLooping = true;
            loadingScreenAnimation.FramePerSecond = 5;

            graphics.ApplyChanges();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            loadingScreenAnimation.Update(gameTime, 0);
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                this.Exit();
            }
            // isLoading stops a second thread from starting on the next frames while the first is
            // still loading.
            if (gameState == GameState.Loading && !isLoading)
            {
                // Start loading asynchronously
                backgroundThread = new Thread(LoadGame);
                isLoading = true;
                backgroundThread.Start();
            }

            if (gameState == GameState.Playing) //update the game when playing
            {
                levelOne.Update(gameTime);
                IsMouseVisible = false;
            }

            mouseState = Mouse.GetState(); // checks for mouse clicked left

            // A click is the frame the left button goes from pressed to released.
            if (previousMouseState.LeftButton == ButtonState.Pressed && mouseState.LeftButton == ButtonState.Released)
            {
                MouseClicked(mouseState.X, mouseState.Y);
            }
            previousMouseState = mouseState;

            // If the thread has set Playing but isLoading is still true, this waits for the thread
            // to finish rather than loading the level a second time.
            if (gameState == GameState.Playing && isLoading == true)
            {
                backgroundThread.Join();
                isLoading = false;
            }

            if (gameState == GameState.StartMenu)
            {
                // Called every frame while on the menu.
                instance.Play();
            }
            else
            {
                instance.Stop();
            }

            // Checked every frame, so the level ending sends the game to End from any state.
            if (levelOne.isOver)
            {
                gameState = GameState.End;
            }
            

            base.Update(gameTime);
        }
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);
          

            spriteBatch.Begin(); 
            if (gameState == GameState.StartMenu)
            {
                spriteBatch.Draw(startScreen, Vector2.Zero, Color.White);
                spriteBatch.Draw(startButton, startButtonPosition, Color.White);
                spriteBatch.Draw(exitButton, exitButtonPosition, Color.White);


                
            }
            if (gameState == GameState.Loading)
            {
                spriteBatch.Draw(loadingScreenTexture, new Rectangle(0,0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                loadingScreenAnimation.Draw(spriteBatch);
            }
            spriteBatch.End();

            if (gameState == GameState.Playing)
            {
                levelOne.Draw(gameTime, spriteBatch);
                levelOne.Play = true;
                spriteBatch.Begin();
                spriteBatch.Draw(pauseButton, new Vector2(450, 0), Color.White);
                // The bar is driven by camera zoom: zoom 0.8 gives 40.
                EventManager.DrawDrunkBar((int)((levelOne.camera.CameraZoom / 2) * 100), spriteBatch);
                spriteBatch.End();
            }
             
            //for pause screen when clicked
            spriteBatch.Begin();
            if(gameState == GameState.Paused)
            {
                spriteBatch.Draw(pauseScreenTexture, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                spriteBatch.Draw(resumeButton, resumeButtonPosition, Color.White);
                IsMouseVisible = true;
            }
            if(gameState == GameState.End)
            {
                spriteBatch.Draw(pauseScreenTexture, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
                spriteBatch.Draw(resumeButton, resumeButtonPosition, Color.White);
                IsMouseVisible = true;
            }
            
            spriteBatch.End();

            base.Draw(gameTime);
        }

        //checks the bounds in x, y of the button and the mouse
        private void MouseClicked(int x, int y)
        {
            //border check
            Rectangle mouseClickRect = new Rectangle(x, y, 10, 10);
            if(gameState == GameState.StartMenu)
            {
                //start button bounding rect
                Rectangle startButtonClickRect = new Rectangle((int)startButtonPosition.X, (int)startButtonPosition.Y, startButton.Width, startButton.Height);
                //exit button bounding rect
                Rectangle exitButtonClickRect = new Rectangle((int)exitButtonPosition.X, (int)exitButtonPosition.Y, exitButton.Width, exitButton.Height);
                //check if start button is click then change to the ingame state
                if (mouseClickRect.Intersects(startButtonClickRect))
                {
                    gameState = GameState.Loading;
                    // Update starts the loader thread because this is false while the state is
                    // Loading.
                    isLoading = false; //when the game runs, its false as theres nothing loading atm
                }
                else if (mouseClickRect.Intersects(exitButtonClickRect))
                {
                    //end game in exit
                    Exit();
                }
            }

            // These checks are not else-if, so a state set above is seen by the next check in the
            // same call.
            if(gameState == GameState.Playing) 
            {
                // Fixed hit area matching where the pause button is drawn, assuming a 70 pixel
                // button.
                Rectangle pauseButtonClickRect = new Rectangle(450, 0, 70, 70);
                if(mouseClickRect.Intersects(pauseButtonClickRect))
                {
                    gameState = GameState.Paused;
                }
            }
            if (gameState == GameState.Paused)
            {
                Rectangle resumeButtonClickRect = new Rectangle((int)resumeButtonPosition.X, (int)resumeButtonPosition.Y, resumeButton.Width, resumeButton.Height);
                if(mouseClickRect.Intersects(resumeButtonClickRect))
                {
                    gameState = GameState.Playing;
                }
            }
        }
        /// <summary>
        /// Runs on the background thread; it sets the button textures and resume position used
        /// later by Draw and MouseClicked.
        /// </summary>
        private void LoadGame()
        {
            MapManager.Load();
            pauseButton = Content.Load<Texture2D>("UITexture/pause");
            pauseScreenTexture = Content.Load<Texture2D>("UITexture/PausedScreen");
            resumeButton = Content.Load<Texture2D>("UITexture/resume");

            resumeButtonPosition = new Vector2(GraphicsDevice.Viewport.Width - 670, GraphicsDevice.Viewport.Height - 280);

            levelOne.Initalize(viewport);
            levelOne.loadContent();
            // Holds the loading screen for at least three more seconds.
            Thread.Sleep(3000);
            // Playing is set before isLoading is cleared; Update waits for this thread if it sees
            // that pair.
            gameState = GameState.Playing;

                isLoading = false; // Loading is done
            


        }




    }
}
