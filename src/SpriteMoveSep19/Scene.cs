/*
 * Runs one playable level: it loads the player, police cars, beer pickups, one bus on a fixed
 * route and buildings, then updates, collides and draws them each frame. The caller must call
 * Initalize with a viewport before loadContent, because the camera is built from that viewport.
 * loadContent must also run before the first Update or Draw. Update moves everything, clamps the
 * camera around the player and then calls UpdateBulletCollision. UpdateBulletCollision resolves
 * hits, pickups and bumps, removes dead objects and recomputes kills and score. The enemy list
 * goes to the UI manager at load time and again on every Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SpriteMoveSep19.AiCars;
using System.Collections.Generic;

namespace SpriteMoveSep19
{
    class Scene
    {
        private Player Player;

        public Camera camera;

        List<Police> ListOfEnemies = new List<Police>();
        List<beer> listOfBeer = new List<beer>();
        /// <summary>
        /// Count of killed enemies still in the list, rebuilt by each UpdateBulletCollision call
        /// and reset to zero at its end.
        /// </summary>
        int countOfDeadEnemies = 0;
        /// <summary>
        /// Running total of enemies removed once their explosion ended; nothing here resets it.
        /// </summary>
        int countOfRemovedEnemies = 0;
        /// <summary>
        /// Tiles per side of the background grid, so 2 gives a 2 by 2 grid of four tiles.
        /// </summary>
        int AmountOfTiles = 2;

        List<ElictricOrb> orbList = new List<ElictricOrb>();
       
        private Game game;
        private Viewport viewport;
        /// <summary>
        /// Set once the player's lives reach exactly zero; nothing in this class clears it.
        /// </summary>
        public bool isOver = false;

        List<building> listOfbuildings = new List<building>();

        private Rectangle sceneSize;

        private Texture2D backgroundTexture;
        private string textureName;

        private SpriteFont font;

        EventManager m_eventMan;

        /// <summary>
        /// Mouse state saved at the end of UpdateBulletCollision, so a laser hit needs a fresh
        /// left-button press.
        /// </summary>
        public MouseState oldMouseState;

        List<Bus> m_buses = new List<Bus>();
        ParticleSystem PS;
        UIManager uiManager;

        /// <summary>
        /// While true, Update calls Play on the looping music instance on every frame.
        /// </summary>
        public bool Play = false;

        float tileWidth;
        float tileHeight;

        Rectangle tileRec;
  
        SoundEffect MetalHitEffect;
        SoundEffectInstance MetalHitEffectInstance;

        SoundEffect MusicEffect;
        SoundEffectInstance MusicEffectInstance;

        public Scene(Game _game, int sceneWidth, int sceneHeight, string _textureName)
        {
            this.game = _game;

            sceneSize = new Rectangle(0,0, sceneWidth, sceneHeight);
            this.textureName = _textureName;

            // sceneWidth / AmountOfTiles is integer division done before the float store, so a
            // width of 10001 gives tiles 5000 wide.
            tileWidth = sceneWidth / AmountOfTiles;
            tileHeight = sceneHeight / AmountOfTiles;      

            // Sounds load in the constructor, so game.Content must already be usable when the
            // scene is created.
            MetalHitEffect = game.Content.Load<SoundEffect>("sound/metalImpact");
            MetalHitEffectInstance = MetalHitEffect.CreateInstance();
            MetalHitEffectInstance.IsLooped = false;
            MetalHitEffectInstance.Volume = 0.1f;

            MusicEffect = game.Content.Load<SoundEffect>("sound/Background");
            MusicEffectInstance = MusicEffect.CreateInstance();
            MusicEffectInstance.IsLooped = true;
            MusicEffectInstance.Volume = 0.2f;


           
             m_eventMan = new EventManager(); 
           
        }

       

        public void Initalize(Viewport _viewport)
        {
            this.viewport = _viewport;
        }

        public void loadContent()
        {
            backgroundTexture = game.Content.Load<Texture2D>(textureName);
            // Depends on the viewport stored by Initalize.
            this.camera = new Camera(viewport, 10000, 10000, 1, Vector2.Zero);

            // The player starts at world position (1000, 4000). The camera is created before it
            // because the player and every other object take the camera.
            this.Player = new Player(game, new Vector2(1000, 4000), camera);
            this.Player.Initialize();
            this.Player.LoadContent();

            m_eventMan.SetPlayer(this.Player);

            foreach(Vector2 i in MapManager.getEnemyPos())
            {
                ListOfEnemies.Add(new Police(game, i, this.camera));

            }

            // The UI manager is given the same list object that UpdateBulletCollision later
            // removes enemies from.
            uiManager = new UIManager(game, ListOfEnemies);
            uiManager.Initalize();
            uiManager.LoadContent();

            foreach(Vector2 i in MapManager.pickupList())
            {
                listOfBeer.Add(new beer(game, i, this.camera));
            }

     
            // Route points are grid cells times 500, so (2, 7) places the bus at (1000, 3500) and
            // the first node at (500, 3500).
            m_buses.Add(new Bus(game, new Vector2(2, 7) * 500, camera));
            List<BusNode> list = new List<BusNode>();
            list.Add(new BusNode(1 * 500, 7 * 500, false));
            list.Add(new BusNode(1 * 500, 9 * 500, false));
            list.Add(new BusNode(7 * 500, 9 * 500, true));
            list.Add(new BusNode(8 * 500, 9 * 500, false));
            list.Add(new BusNode(8 * 500, 6 * 500, false));
            list.Add(new BusNode(6 * 500, 6 * 500, true));
            list.Add(new BusNode(5 * 500, 6 * 500, false));
            list.Add(new BusNode(5 * 500, 3 * 500, false));
            list.Add(new BusNode(4 * 500, 3 * 500, true));
            list.Add(new BusNode(3 * 500, 3 * 500, false));
            list.Add(new BusNode(3 * 500, 7 * 500, false));
            // Only m_buses[0] is loaded, updated and drawn here, although Player.UpdateBuses
            // receives the whole list.
            m_buses[0].LoadPath(list);
            


            foreach (Vector2 i in MapManager.getBuildingPos())
            {
                listOfbuildings.Add(new building(game, i, this.camera));
            }

            foreach (Police p in ListOfEnemies)
            {
                p.Initialize();
                p.LoadContent();
            }

            foreach (beer b in listOfBeer)
            {
                b.Initialize();
                b.LoadContent();
            }

            m_buses[0].Initialize();
            m_buses[0].LoadContent();
            
            foreach (building b in listOfbuildings)
            {
                b.LoadContent();
                b.Initialize();
            }
                      

            // The particle system takes the camera, so it must be built after it; Update also
            // reassigns its camera every frame.
            PS = new ParticleSystem(game, camera);

            font = game.Content.Load<SpriteFont>("font");
        }

        public void Update(GameTime gameTime)
        {
            if(Play)
            {
                MusicEffectInstance.Play();
            }
            foreach(ElictricOrb orb in orbList)
            {
                orb.Update(gameTime);
            }

            // viewport.Width / 2 is integer division, and the float zoom divides the result. For
            // example, a 1280-wide viewport at zoom 2 gives a half-width of 320 world units.
            float cameraHalfWidth = (viewport.Width / 2 / camera.CameraZoom);
            float cameraHalfHeight = (viewport.Height / 2 / camera.CameraZoom);

            //Vector2.Clamp to clamp the camera restriction by taking the scene's position and minus the camera cameraHalves
            Vector2 clampCameraPosition = new Vector2(MathHelper.Clamp(Player.position.X, 0.0f + cameraHalfWidth, sceneSize.Width - cameraHalfWidth),
                MathHelper.Clamp(Player.position.Y, 0.0f + cameraHalfHeight, sceneSize.Height - cameraHalfHeight));

            // The clamp target above uses the player's position from before this move, so the
            // camera follows one frame behind.
            Player.UpdateBuses(m_buses);
            Player.Update(gameTime);

            foreach(Police enemy in ListOfEnemies)
            {
                enemy.Update(gameTime);
                enemy.camera = this.camera;
                // Each enemy updates first, then steers toward the player's position after this
                // frame's move.
                enemy.UpdateMove(Player.position, game);  // heres the call for each individual enemy

            }

            m_buses[0].Update(gameTime);
 
            foreach (building b in listOfbuildings)
            {
                b.Update(gameTime);
                b.camera = this.camera;
            }

            foreach (beer b in listOfBeer)
            {
                b.Update(gameTime);
                b.camera = this.camera;
            }

            camera.Update();
            Player.camera = this.camera;
            PS.Update(gameTime);
            PS.camera = camera;
            camera.MoveCamera(clampCameraPosition);
            // Collisions run after all movement, so they use this frame's positions.
            UpdateBulletCollision(gameTime);
            uiManager.Update(gameTime, Player, ListOfEnemies);

            // Any health at or below zero triggers Reset; the game ends only when Lives reads
            // exactly 0.
            if (Player.HP.healthAmount <= 0)
            {
                Player.Reset();

            }

            if(Player.Lives == 0)
            {
                isOver = true;
            }

            // The zoom returned by the event manager replaces the current zoom, overriding any 0.2
            // raise from a beer pickup in UpdateBulletCollision.
            camera.CameraZoom = m_eventMan.Update(camera.CameraZoom);

        }
        
        public void UpdateBulletCollision(GameTime gameTime)
        {

            // The mouse is read once per call and stored in oldMouseState at the end, so the laser
            // test fires only on the frame the button goes down.
            MouseState mouse = Mouse.GetState();

            // A bullet is not skipped after its first hit. If it touches two enemies in the same
            // frame, both take 5 damage and two explosions start.
            foreach (Bullet b in Player.gun.ListOfBullets)
            {
                foreach (Police enemy in ListOfEnemies)
                {
                    if (enemy.boundingCircle.Intersects(b.position))
                    {
                        enemy.HP.Damage(5);
                        b.isAlive = false;
                        PS.AddExplosion(b.position, 30, 17, 600, gameTime);
                        MetalHitEffectInstance.Play();
                    }
                }
            }

            foreach (beer b in listOfBeer)
            {

                // A touched beer is removed later in this same call, so each pickup raises the
                // zoom by 0.2 only once.
                if (Player.boundingCircle.Intersects(b.boundingCircle))
                {               
                    b.Collected = true;
                    camera.CameraZoom = camera.CameraZoom + 0.2f;
                }
            }

            foreach (Police p in ListOfEnemies)
            {
                foreach (building b in listOfbuildings)
                {
                    if (p.boundingCircle.Intersects(b.boundingCircle))
                    {
                        p.Bump(b.position); //enemy bump building
                    }
                }

                    // The player loses 1 health for each overlapping enemy on each frame, so two
                    // enemies touching the player take 2 per frame.
                    if (p.boundingCircle.Intersects(Player.boundingCircle))
                    {
                        p.Bump(Player.position); //enemy bump player
                        Player.Bump(p.position);   //player bump enemy
                        Player.HP.healthAmount -= 1;
                    }

                    // A laser hit needs four things: the Laser gun selected, the player's
                    // worldPosition inside the enemy's circle, a left-button press that was up on
                    // the last call, and canFire on the heat bar. It then adds an orb at the
                    // enemy, deals 50 damage and freezes it.
                    if (Player.gun.gunstate == GunState.Laser)
                    {
                        if (p.boundingCircle.Intersects(Player.worldPosition))
                        {
                            if (mouse.LeftButton == ButtonState.Pressed)
                            {
                                if (oldMouseState.LeftButton != ButtonState.Pressed)
                                {
                                    if(Player.heatBar.canFire)
                                    {
                                        orbList.Add(new ElictricOrb(game, Color.Blue, 2f, 3, p.position, 200, 16));
                                        p.HP.Damage(50);
                                        p.Freeze();
                                    }                             
                                }
                             
                            }
                        }
                      
                    }

            }

            // The removal loops run backwards so that RemoveAt never shifts an item not yet
            // visited. Bullets marked dead above leave the list during this same call.
            for (int i = Player.gun.ListOfBullets.Count - 1; i > -1; i--)
            {
                if (!Player.gun.ListOfBullets[i].isAlive)
                {
                    Player.gun.ListOfBullets.RemoveAt(i);
                }
            }

            for(int i = listOfBeer.Count - 1; i > -1; i--)
            {
                if(listOfBeer[i].Collected)
                {
                    listOfBeer.RemoveAt(i);
                }
            }

            // Killed enemies still in the list are counted afresh every frame; those whose
            // explosion is over leave the list below and move to countOfRemovedEnemies. For
            // example, 1 still listed and 2 removed give Kills 3 and Score 300.
            foreach (Police p in ListOfEnemies)
            {
                if (p.isKilled == true && !p.explosionIsOver)
                {
                    countOfDeadEnemies += 1;
                }
            }

            // An enemy stays in the list, and is still drawn and collided with, until it is not
            // alive and its explosion is over.
            for (int i = ListOfEnemies.Count - 1; i > -1; i--)
            {
                if (!ListOfEnemies[i].isAlive && ListOfEnemies[i].explosionIsOver)
                {
                    countOfRemovedEnemies += 1;
                    ListOfEnemies.RemoveAt(i);
                }

            }

            // Building bumps for the player are applied after all enemy bumps for this frame.
            foreach (building b in listOfbuildings)
            {
                if (b.boundingCircle.Intersects(Player.boundingCircle))
                {
                    Player.Bump(b.position);
                }
            }

            for (int i = orbList.Count - 1; i > -1; i--)
            {
                if (!orbList[i].isAlive)
                {
                    orbList.RemoveAt(i);
                }
            }

            oldMouseState = mouse;

            Player.Kills = countOfDeadEnemies + countOfRemovedEnemies;
            Player.Score = (Player.Kills * 100);
            countOfDeadEnemies = 0;
           
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
        
             // The background is drawn in its own batch with the camera transform. For example, a
             // 4000 by 3000 scene gives four tiles of 2000 by 1500.
             spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.transformMatrix);
             for (int i = 0; i < AmountOfTiles; i++)
             {
                 for (int y = 0; y < AmountOfTiles; y++)
                 {
                     // The y offset casts tileHeight before multiplying, while the x offset
                     // multiplies first. The two give the same result because integer division in
                     // the constructor keeps tile sizes whole.
                     tileRec = new Rectangle((int)(tileWidth * i), (int)tileHeight * y, (int)tileWidth, (int)tileHeight);
                     spriteBatch.Draw(backgroundTexture, tileRec, Color.White);
                 }
             }
             spriteBatch.End();
          
             // After the background batch ends, each object draws through its own Draw call in
             // this order, and the UI manager draws last.
             foreach (Police p in ListOfEnemies)
             {
                 p.Draw(spriteBatch);
             }
             PS.Draw(spriteBatch);
             
             spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

             spriteBatch.End();

             Player.Draw(spriteBatch);
             m_buses[0].Draw(spriteBatch);
             foreach (ElictricOrb e in orbList)
             {
                 e.Draw(game, spriteBatch, camera);
             }

     
             foreach (building b in listOfbuildings)
             {
                 b.Draw(spriteBatch);
             }
            
             foreach (beer b in listOfBeer)
             {
                 b.Draw(spriteBatch);
             }

             foreach(Bullet b in Player.gun.ListOfBullets)
             {
                 b.Draw(spriteBatch);
             }

             uiManager.Draw(spriteBatch);

        }
    }
}
