/*
 * A player-controlled scene object with a turret, smoke, health and heat bars, an animated sprite
 * and HUD text. UpdateInput turns and accelerates it from the keyboard and boards or leaves buses
 * with E. Update clamps and decays velocity, fires on clicks, counts down debuffs, follows a bus
 * while riding, and aims the turret at the mouse in world coordinates. The bus list stays null
 * until UpdateBuses is called, so pressing E before then throws.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SpriteMoveSep19.AiCars;

namespace SpriteMoveSep19
{
    class Player : SceneObject
    {
        public TankGun gun;
        ParticleSystem PS;
        Vector2 mousPos;
        public int Lives = 3;
        public int Score = 0;
        public int Kills = 0;
        public HealthBar HP;
        public HeatBar heatBar;
        Vector2 center;
        public Vector2 worldPosition; // trasform mouse position to world position
        Texture2D crossH;
        public bool m_inABus;
        public bool m_fellOver;
        public bool m_pukes;
        /// <summary>
        /// Counts down by one per Update call, not per second, and is shared by m_fellOver and
        /// m_pukes.
        /// </summary>
        public int m_debuffTime;
        /// <summary>
        /// Caps velocity in both directions in Update. Nothing here assigns it, so until a caller
        /// does it is 0 and velocity is pinned to 0.
        /// </summary>
        public float m_speed;
        private List<Bus> m_listOfBuses;

        private Animation playerAnimation;
        private Texture2D animationTexture;

        public Player(Game _game, Vector2 startPosition, Camera camera)
            : base(_game, "TankBase", startPosition, camera, "")
        {
            game = _game;
            position = startPosition;
            gun = new TankGun(_game, "TankGun", camera);
            PS = new ParticleSystem(_game, camera);
            HP = new HealthBar(_game, "HealthBar", camera, position);
            heatBar = new HeatBar(_game, "HealthBar", camera, position);
            center = new Vector2(_game.GraphicsDevice.Viewport.Width / 2, _game.GraphicsDevice.Viewport.Height / 2);
            crossH = _game.Content.Load<Texture2D>("UITexture/crossHair");

            animationTexture = game.Content.Load<Texture2D>("playerAnimation");
            // The sheet is 16 frames wide and 5 strips tall and is drawn at scale 2; rows 1 to 5
            // become the named strips below.
            playerAnimation = new Animation(animationTexture, 16, 5, rotation, 2, position);
            playerAnimation.AddAnimation("Right", 1);
            playerAnimation.AddAnimation("Left", 2);
            playerAnimation.AddAnimation("Up", 3);
            playerAnimation.AddAnimation("Down", 4);
            playerAnimation.AddAnimation("Puke", 5);

            playerAnimation.AnimationRunning = "Left";
            playerAnimation.isLooping = false;
            playerAnimation.FramePerSecond = 15;
            m_inABus = false;
            m_fellOver = false;
            m_pukes = false;
            m_debuffTime = 0;
        }

        public override void Initialize()
        {
            gun.Initialize();
            HP.Initialize();
            playerAnimation.isLooping = false;
            heatBar.Initialize();
            base.Initialize();
        }


        public override void LoadContent()
        {
            gun.LoadContent();
            HP.LoadContent();
            heatBar.LoadContent();
            font = game.Content.Load<SpriteFont>("font");
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState state = Keyboard.GetState();
            MouseState mouseState = Mouse.GetState();
            mousPos = new Vector2(mouseState.X, mouseState.Y);
            // Inverting the camera transform maps the screen-space mouse into world space, so
            // aiming stays correct however the camera has moved.
            worldPosition = Vector2.Transform(mousPos, Matrix.Invert(camera.transformMatrix));
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // UpdateInput also subtracts elapsed time from this same timer, which drives both
            // smoke emission and velocity decay.
            timer -= elapsedTime;
            gun.position = position;
            gun.scale = 1f;
            gun.camera = camera;
            HP.Update(gameTime, game, position);
            heatBar.Update(gameTime, game, position);
            HP.camera = camera;
            heatBar.camera = camera;
            // Scales, then rotates about the turret origin, then moves to the player. angle is in
            // degrees and is recomputed near the end of this method, so the turret uses the value
            // from the previous Update.
            Matrix TurretMatrix = Matrix.CreateScale(gun.scale) *
                Matrix.CreateRotationZ(MathHelper.ToRadians(angle)) *
                Matrix.CreateTranslation(position.X, position.Y, 0); // rotate tankgun according to player angle
            gun.matrix = TurretMatrix;
            gun.rotation = angle;
            gun.Update(gameTime);

            PS.Update(gameTime);
            PS.camera = camera;
            // This whole block is skipped while riding a bus, so velocity is then neither clamped
            // nor decayed and clicks do not fire.
            if (m_inABus == false)
            {
                // Clamps to [-m_speed, m_speed]; with m_speed 3, a velocity of 3.1 becomes 3.
                if (velocity <= -m_speed)
                {
                    velocity = -m_speed;
                }
                if (velocity >= m_speed)
                {
                    velocity = m_speed;
                }

                // Each time the timer runs out, velocity steps 0.4 toward zero, stopping at zero,
                // and the timer restarts.
                if (timer < 0f)
                {

                    // With velocity 1.0 the steps give 0.6, then 0.2, then Math.Max gives 0
                    // instead of -0.2, so the decay never overshoots into reverse.
                    if (velocity > 0 && velocity <= m_speed)
                    {
                        velocity = Math.Max(0f, velocity - 0.4f);
                    }
                    else if (velocity < 0)
                    {
                        velocity = Math.Min(0f, velocity + 0.4f);
                    }
                    timer = TIMER;
                }
                // Edge test against last frame's mouse state, so holding the button fires once per
                // click.
                if (mouseState.LeftButton == ButtonState.Pressed && oldMouseState.LeftButton != ButtonState.Pressed)
                {
                    if (heatBar.canFire)
                    {
                        gun.Fire(position, worldPosition);
                        // A laser shot adds 100 heat and any other shot adds 33. The firing limit is
                        // set before AddHeat.
                        if (gun.gunstate == GunState.Laser)
                        {
                            heatBar.fireHeatLimit = 1;
                            heatBar.AddHeat(100);
                        }
                        else
                        {
                            heatBar.fireHeatLimit = 66;
                            heatBar.AddHeat(33);
                        }
                    }
                }

                if (state.IsKeyDown(Keys.T) && oldState.IsKeyDown(Keys.T) == false)
                {
                    HP.Damage(10);
                }
                // m_fellOver is handled first, and while it is set the puke countdown waits. A
                // debuff time of 60 lasts 60 Update calls.
                if (m_fellOver == true)
                {
                    m_debuffTime--;
                    if (m_debuffTime <= 0)
                        m_fellOver = false;
                }
                else if (m_pukes == true)
                {
                    m_debuffTime--;
                    if (m_debuffTime <= 0)
                        m_pukes = false;
                    // Set on every Update while m_pukes is active; with looping off, the strip
                    // stops advancing once it reaches its last frame.
                    playerAnimation.AnimationRunning = "Puke";
                    playerAnimation.isLooping = false;
                }
            }
            if (m_inABus == true)
            {
                // Snaps the player onto every bus flagged m_isPlayerIn; if several are flagged,
                // the last one in the list wins.
                foreach (Bus b in m_listOfBuses)
                {
                    if (b.m_isPlayerIn == true)
                        position = b.position;
                }
            }
            // Saved here so the next frame can detect press edges. oldState is saved at the end
            // of UpdateInput, which the E key's edge check reads first.
            oldMouseState = mouseState;
            // Degrees from the player to the mouse, which the turret uses on the next Update.
            angle = calcAngle(worldPosition);
            // Keeps the player inside the 10000 by 10000 world that UIManager gives the mini-map.
            position.X = MathHelper.Clamp(position.X, 0f, 10000f);
            position.Y = MathHelper.Clamp(position.Y, 0f, 10000f);
            playerAnimation.Position = position;
            // rotation is kept in degrees (A and D change it by 1) and converted here because
            // Animation takes radians.
            playerAnimation.Update(gameTime, MathHelper.ToRadians(rotation));
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws in four separate batches: an additive world-space circle under the player, then
        /// the body, gun and bars while alive, then screen-space HUD text and crosshair, and last
        /// the animated sprite in world space on top.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Smoke first, so it lies under the player.
            PS.Draw(spriteBatch);
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive, null, null, null, null, camera.transformMatrix);
            Circle.DrawCircle(game, spriteBatch, Color.Green, 10, position, 130, 32);
            spriteBatch.End();
            if (isAlive == true)
            {
                base.Draw(spriteBatch);
                gun.Draw(spriteBatch);
                HP.Draw(spriteBatch);
                heatBar.Draw(spriteBatch);
            }

            // No camera matrix here, so the HUD text and crosshair use screen pixels, with the
            // crosshair centred on the raw mouse position.
            spriteBatch.Begin();
            spriteBatch.DrawString(font, "Kills :" + Kills, new Vector2(1080, 10), Color.DarkGreen);
            spriteBatch.DrawString(font, "Score:" + Score, new Vector2(1080, 60), Color.DarkGreen);
            spriteBatch.DrawString(font, "Lives:" + Lives, new Vector2(1080, 100), Color.DarkGreen);
            spriteBatch.Draw(crossH, new Vector2((int)mousPos.X - crossH.Width / 2, (int)mousPos.Y - crossH.Height / 2), Color.White);
            spriteBatch.End();

            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.transformMatrix);
            playerAnimation.Draw(spriteBatch);
            spriteBatch.End();
        }

        /// <summary>
        /// Angle from the player to point, in degrees. A point to the right gives 0, a point below
        /// gives 90.
        /// </summary>
        private float calcAngle(Vector2 point)
        {
            float deltaY = point.Y - position.Y;
            float deltaX = point.X - position.X;
            return (float)(Math.Atan2(deltaY, deltaX) * 180 / Math.PI);
        }
        /// <summary>
        /// Reads movement keys once per call: A and D turn by 1 degree and W and S change velocity
        /// by 0.1. All four are ignored while riding a bus, puking or fallen over.
        /// </summary>
        public override void UpdateInput(GameTime gameTime)
        {
            KeyboardState state = Keyboard.GetState();
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            timer -= elapsedTime;
            if (state.IsKeyDown(Keys.A) && (m_inABus == false && m_pukes == false && m_fellOver == false))
            {
                if (oldState.IsKeyDown(Keys.A) == false)
                {
                }
                rotation -= 1;
            }
            if (state.IsKeyDown(Keys.D) && (m_inABus == false && m_pukes == false && m_fellOver == false))
            {
                if (oldState.IsKeyDown(Keys.D) == false)
                {
                }
                rotation += 1;
            }
            if (state.IsKeyDown(Keys.W) && (m_inABus == false && m_pukes == false && m_fellOver == false))
            {
                if (oldState.IsKeyDown(Keys.W) == false)
                {

                }
                // Smoke is added only while the shared timer is below zero, and Update resets that
                // timer when it runs out, so emission is spaced by it.
                if (timer < 0f)
                {
                    PS.AddSmoke(position, rotation, 30, 90, 1, 2000, gameTime);

                }

                // Added on each call; Update then clamps the sum to m_speed, and the timer-based
                // decay pulls it back toward zero.
                velocity += 0.1f;
                playerAnimation.isLooping = true;
            }
            else
            {
                // Any frame without W turns looping off, even when S is held, so the animation
                // loops only while moving forward.
                playerAnimation.isLooping = false;
            }
            if (state.IsKeyDown(Keys.S) && (m_inABus == false && m_pukes == false && m_fellOver == false))
            {
                if (oldState.IsKeyDown(Keys.S) == false)
                {
                }
                if (timer < 0f)
                {
                    PS.AddSmoke(position, rotation, 30, 90, 1, 2000, gameTime);
                }
                velocity -= 0.1f;
            }
            // Debuffs block E but being in a bus does not, so the same key also leaves the bus.
            // Boarding needs a bus within 100 units that is stopped to serve.
            // One press toggles once: the key must have been up on the previous frame.
            if(state.IsKeyDown(Keys.E) && oldState.IsKeyDown(Keys.E) == false && (m_pukes == false && m_fellOver == false))
            {
                foreach (Bus b in m_listOfBuses)
                {
                    float dist = Vector2.Distance(position, b.position);
                    if(dist <100f)
                    {
                        if(b.m_state == Bus.State.StoppedToServe)
                        {
                            if(m_inABus == false)
                            {
                                // The chained assignment sets the player's flag and the bus's
                                // m_isPlayerIn together, and Update then follows that bus.
                                m_inABus = b.m_isPlayerIn = true;
                            }
                            else if(m_inABus == true)
                            {
                                m_inABus = b.m_isPlayerIn = false;
                            }
                        }
                    }
                }
            }
            // Saved last so every edge check above compares against the previous call's keys.
            oldState = state;
        }
        /// <summary>
        /// Pushes the player 5 units straight away from the other object by changing position
        /// directly rather than velocity. An object directly to the right gives angle 0 and a push
        /// of (-5, 0).
        /// </summary>
        public void Bump(Vector2 otherObjectPos)
        {
            float angle = (float)Math.Atan2(otherObjectPos.Y - position.Y, otherObjectPos.X - position.X);
            Vector2 bumpForce = Vector2.Zero;
            bumpForce.X -= (float)Math.Cos(angle) * 5;
            bumpForce.Y -= (float)Math.Sin(angle) * 5;
            position += bumpForce;
        }
        /// <summary>
        /// Respawns at (5000, 5000), the centre of the 10000 by 10000 world, with one life fewer
        /// and 100 health.
        /// </summary>
        public void Reset()
        {
            position = new Vector2(5000, 5000);
            Lives--;
            HP.healthAmount = 100;
        }
        /// <summary>
        /// Keeps the caller's list itself. Scene calls this before each Player.Update, since
        /// pressing E or riding a bus iterates the list.
        /// </summary>
        public void UpdateBuses(List<Bus> buses)
        {
            m_listOfBuses = buses;
        }
    }
}
