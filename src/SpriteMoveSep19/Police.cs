using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteMoveSep19
{
    /// <summary>
    /// A police car that chases the player. It owns its health bar and the particle system
    /// for its explosion; Scene removes it once it is dead and the explosion is over.
    /// </summary>
    class Police : SceneObject
    {
        /// <summary>
        /// Below the player's sober top speed, so the player can outrun the police.
        /// </summary>
        private const float MOVE_SPEED = 4f;
        /// <summary>
        /// Seconds a laser hit holds the car still.
        /// </summary>
        private const float FREEZE_TIME = 3f;
        /// <summary>
        /// Milliseconds the explosion's particles live.
        /// </summary>
        private const float EXPLOSION_AGE = 1000f;

        public HealthBar HP;
        public bool isKilled = false;
        public bool explosionIsOver = false;
        ParticleSystem PS;
        float freezeTimer = 0f;

        public Police(Game _game, Vector2 startPosition, Camera camera)
            : base(_game, "Police", startPosition, camera, "")
        {
            PS = new ParticleSystem(_game, camera);
            HP = new HealthBar(_game, "HealthBar", camera, position);
        }

        public override void Initialize()
        {
            HP.Initialize();
            base.Initialize();
        }

        public override void LoadContent()
        {
            HP.LoadContent();
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            freezeTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Dies once: the first update at or below 0 health starts the explosion.
            if (isAlive && HP.healthAmount <= 0)
            {
                isAlive = false;
                isKilled = true;
                velocity = 0;
                PS.AddExplosion(position, 60, 40, EXPLOSION_AGE, gameTime);
            }
            PS.Update(gameTime);
            PS.camera = camera;
            // count is only the explosion's particles, so 0 means they have all aged out.
            if (!isAlive && PS.count == 0)
            {
                explosionIsOver = true;
            }
            HP.Update(gameTime, game, position);
            HP.camera = camera;
            base.Update(gameTime);
        }

        /// <summary>
        /// Turns to face the target, in degrees as SceneObject moves by, and drives toward it.
        /// </summary>
        public void UpdateMove(Vector2 target, Game game)
        {
            if (!isAlive || freezeTimer > 0)
            {
                velocity = 0;
                return;
            }
            rotation = MathHelper.ToDegrees(MathPhisics.AngleBetweenTwoPoints2D(position, target));
            velocity = MOVE_SPEED;
        }

        public void Freeze()
        {
            freezeTimer = FREEZE_TIME;
            velocity = 0;
        }

        /// <summary>
        /// Pushes the car 5 units straight away from the other object, as Player.Bump does.
        /// </summary>
        public void Bump(Vector2 otherObjectPos)
        {
            float angle = (float)Math.Atan2(otherObjectPos.Y - position.Y, otherObjectPos.X - position.X);
            Vector2 bumpForce = Vector2.Zero;
            bumpForce.X -= (float)Math.Cos(angle) * 5;
            bumpForce.Y -= (float)Math.Sin(angle) * 5;
            position += bumpForce;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (isAlive)
            {
                base.Draw(spriteBatch);
                HP.Draw(spriteBatch);
            }
            PS.Draw(spriteBatch);
        }
    }
}
