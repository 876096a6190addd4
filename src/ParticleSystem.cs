/*
 * Spawns, animates and draws three kinds of short-lived sprite particles: explosions, beams and
 * smoke. The public Add methods lay out one or more particles. Each is passed to a private builder
 * that stamps its birth time from the GameTime and appends it to the list for its kind. Update
 * ages every list each frame, dropping particles past MaxAge and placing the rest on a curve from
 * their start point. Draw then renders each list in its own SpriteBatch pass, so Update should run
 * first each frame, and camera must be set before Draw because two passes use its transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using SpriteMoveSep19;

class ParticleSystem
{
    public Camera camera;
    Game game;
    /// <summary>
    /// Set at the end of Update to the size of the explosion list only; beam and smoke particles
    /// are not included.
    /// </summary>
    public int count = 0;//Number of particles currently rendered
   
    /// <summary>
    /// Explosion particles, filled by AddParticleExplosion and drawn in the first,
    /// camera-transformed additive pass.
    /// </summary>
    List<ParticleData> particleList = new List<ParticleData>();

    List<ParticleData> fireParticleList = new List<ParticleData>();

    /// <summary>
    /// Beam particles, drawn last in screen space without the camera transform.
    /// </summary>
    List<ParticleData> BeamParticleList = new List<ParticleData>();

    /// <summary>
    /// Smoke particles, aged separately by UpdateSmokeParticle.
    /// </summary>
    List<ParticleData> smokeParticleList = new List<ParticleData>();
    /// <summary>
    /// One generator shared by all builders, so particles made in the same frame still get
    /// different radii and angles.
    /// </summary>
    Random r = new Random();

    public ParticleSystem(Game game, Camera _camera)
    {
        this.game = game;
        this.camera = _camera;
    }

    /// <summary>
    /// Adds amountOfParticles explosion particles at one point; zero or a negative count adds none.
    /// Each particle gets its own random radius and heading, so the group spreads into a disc and
    /// ends less than 2.5 * size from effectPosition.
    /// </summary>
    public void AddExplosion(Vector2 effectPosition, int amountOfParticles, float size, float maxAge, GameTime gameTime)
    {
        for (int i = 0; i < amountOfParticles; i++)
        {
            AddParticleExplosion(effectPosition, size, maxAge, gameTime);
        }
    }
    /// <summary>
    /// Walks from startPosition one unit per step along angle, which is in degrees, and places a
    /// beam particle after each step, never at startPosition itself. Steps run while i &lt;
    /// distance, so angle 0 and distance 3 give particles at start+(1,0), (2,0) and (3,0), and a
    /// fractional distance such as 2.5 also gives three.
    /// </summary>
    public void AddBeam(Vector2 startPosition, Vector2 endPosition, float angle, float distance, float size, float maxAge, GameTime gameTime)
    {

        Vector2 position = startPosition;

        for (int i = 0; i < distance; i++)
        {
            position.X += (float)Math.Cos(MathHelper.ToRadians(angle));
            position.Y += (float)Math.Sin(MathHelper.ToRadians(angle));
            AddParticleBeam(position, endPosition, size, maxAge, gameTime);
        }
        
    }
    /// <summary>
    /// Lays smoke particles along a line at right angles to direction (direction - 90 degrees), one
    /// unit apart. The counter rises by flameSpread, so baseSize 10 with flameSpread 2 gives five
    /// particles; flameSpread must be positive or i never reaches baseSize.
    /// </summary>
    public void AddSmoke(Vector2 startPosition, float direction, float baseSize, float flameSize, int flameSpread, float maxAge, GameTime gameTime)
    {
        Vector2 position = startPosition;
        for (int i = 0; i < baseSize; i += flameSpread)
        {
            position.X += (float)Math.Cos(MathHelper.ToRadians(direction - 90));
            position.Y += (float)Math.Sin(MathHelper.ToRadians(direction - 90));
            particleSmoke(position, flameSize, maxAge, gameTime, direction);
        }
    }

    /// <summary>
    /// Picks a radius in [0, effectSize) and a whole-degree heading from 0 to 359, so Direction has
    /// length up to 5 * effectSize. Acceleration = -Direction makes the velocity Direction * (1 -
    /// t) fall to zero at end of life: with Direction (10,0) the particle is 3.75 units out at half
    /// age and 5 units out at full age.
    /// </summary>
    private void AddParticleExplosion(Vector2 effectPosition, float effectSize, float maxAge, GameTime gameTime)
    {
        ParticleData particle = new ParticleData();
        // ContentManager caches assets by name, so after the first load this per-particle call
        // returns the same texture.
        particle.texture = game.Content.Load<Texture2D>("Images/explosion");
        particle.OriginalPosition = effectPosition;
        particle.Position = particle.OriginalPosition;
        particle.BirthTime = (float)gameTime.TotalGameTime.TotalMilliseconds;
        particle.MaxAge = maxAge;
        particle.Scaling = 0.25f;
        particle.modColor = Color.Red;

        float radius = (float)r.NextDouble() * effectSize;
        Vector2 direction = new Vector2(radius, 0);
        float angle = MathHelper.ToRadians(r.Next(360));
        direction = Vector2.Transform(direction, Matrix.CreateRotationZ(angle));
        particle.Direction = direction * 5;
        particle.Acceleration = -particle.Direction;

        particleList.Add(particle);
    }

    private void AddParticleBeam(Vector2 beamStartPosition, Vector2 beamEndPosition, float effectSize, float maxAge, GameTime gameTime)
    {
        // Stores the particle at beamStartPosition, which AddBeam advances before each call, with
        // a white tint and a very small scale.
        ParticleData particle = new ParticleData();
        particle.texture = game.Content.Load<Texture2D>("Images/beam");
        particle.OriginalPosition = beamStartPosition;
        particle.Position = particle.OriginalPosition;
        particle.BirthTime = (float)gameTime.TotalGameTime.TotalMilliseconds;
        particle.MaxAge = maxAge;
        particle.Scaling = 0.002f;
        particle.modColor = Color.White;
        BeamParticleList.Add(particle);
    }
    /// <summary>
    /// Gives each puff a random speed below flameSize and a heading offset between -159 and -50
    /// degrees from rotation, which is in degrees. As with explosions, Acceleration = -Direction,
    /// so each puff drifts out and stops half its Direction away from where it started.
    /// </summary>
    void particleSmoke(Vector2 startPosition, float flameSize, float maxAge, GameTime gameTime, float rotation)
    {
        ParticleData particle = new ParticleData();
        particle.texture = game.Content.Load<Texture2D>("Images/Smoke");
        particle.OriginalPosition = startPosition;
        particle.Position = particle.OriginalPosition;
        particle.BirthTime = (float)gameTime.TotalGameTime.TotalMilliseconds;
        particle.MaxAge = maxAge;
        particle.Scaling = 0.15f;
        particle.modColor = Color.Gray;
        float radius = (float)r.NextDouble() * flameSize;
        Vector2 direction = new Vector2(radius, 0);
        float angle = MathHelper.ToRadians(-r.Next(50, 160));
        direction = Vector2.Transform(direction, Matrix.CreateRotationZ(MathHelper.ToRadians(rotation) + angle));
        particle.Direction = direction;
        particle.Acceleration.X = -particle.Direction.X; particle.Acceleration.Y = -particle.Direction.Y;

        smokeParticleList.Add(particle);
    }
    /// <summary>
    /// Returns the angle in radians from pointOne to pointTwo, in (-π, π]; from (0,0) to (0,1) it
    /// is π/2.
    /// </summary>
    float calcAngle(Vector2 pointOne, Vector2 pointTwo)
    {
        float yDiff = pointTwo.Y - pointOne.Y;
        float xDiff = pointTwo.X - pointOne.X;
        float radians = (float)Math.Atan2(yDiff, xDiff);
        return radians;
    }
    /// <summary>
    /// Beam particles age inside UpdateParticle, alongside the explosion particles.
    /// </summary>
    public void Update(GameTime gameTime)
    {
        // Beam and explosion particles share UpdateParticle, so it is skipped only when both lists
        // are empty.
        if (particleList.Count > 0 || BeamParticleList.Count > 0) UpdateParticle(gameTime);
        if (smokeParticleList.Count > 0) UpdateSmokeParticle(gameTime);
        count = particleList.Count;
    }

    private void UpdateSmokeParticle(GameTime gameTime)
    {
        float now = (float)gameTime.TotalGameTime.TotalMilliseconds;
        // Iterates from the end so that RemoveAt(i) shifts only entries already visited.
        for (int i = smokeParticleList.Count - 1; i >= 0; i--)
        {
            ParticleData particle = smokeParticleList[i];
            //Caculate the age by reading the present time and subtracting it from the birth time
            float particleAge = now - particle.BirthTime;
            //If the particle is too old remove it in the collection
            if (particleAge > particle.MaxAge)
            {
                smokeParticleList.RemoveAt(i);
                continue;
            }


            // relativeAge runs from 0 at birth to 1 at MaxAge, so the path's shape depends only on
            // this fraction and not on the lifetime in milliseconds.
            float relativeAge = particleAge / particle.MaxAge;

            particle.Position = 0.5f * particle.Acceleration * relativeAge * relativeAge +
                particle.Direction * relativeAge + particle.OriginalPosition;

            // Red stays full while green and alpha fade together: at t = 0.5 the colour vector is
            // (1, 0.5, 0, 0.5).
            float invAge = 1.0f - relativeAge;
            particle.modColor = new Color(new Vector4(1, invAge, 0, invAge));

            smokeParticleList[i] = particle;
        }
    }
    /// <summary>
    /// Applies the same aging, removal and curve rules as the smoke update, first to explosion
    /// particles and then to beam particles, using one shared now value.
    /// </summary>
    private void UpdateParticle(GameTime gameTime)
    {
        float now = (float)gameTime.TotalGameTime.TotalMilliseconds;
        for (int i = particleList.Count - 1; i >= 0; i--)
        {
            ParticleData particle = particleList[i];
            //Caculate the age by reading the present time and subtracting it from the birth time
            float particleAge = now - particle.BirthTime;
            //If the particle is too old remove it in the collection
            if (particleAge > particle.MaxAge)
            {
                particleList.RemoveAt(i);
                continue;
            }
            else
            {
                float relativeAge = particleAge / particle.MaxAge;

                particle.Position = 0.5f * particle.Acceleration * relativeAge * relativeAge +
                    particle.Direction * relativeAge + particle.OriginalPosition;

                float invAge = 1.0f - relativeAge;
                particle.modColor = new Color(new Vector4(1, invAge, 0, invAge));

                particleList[i] = particle;
            }

        }
        for (int i = BeamParticleList.Count - 1; i >= 0; i--)
        {
            ParticleData particle = BeamParticleList[i];
            float particleAge = now - particle.BirthTime;
            //If the particle is too old remove it in the collection
            if (particleAge > particle.MaxAge)
            {
                BeamParticleList.RemoveAt(i);
                continue;
            }
            else
            {
                float relativeAge = particleAge / particle.MaxAge;

                particle.Position = 0.5f * particle.Acceleration * relativeAge * relativeAge +
                    particle.Direction * relativeAge + particle.OriginalPosition;

                float invAge = 1.0f - relativeAge;
                particle.modColor = new Color(new Vector4(1, invAge, 0, invAge));

                BeamParticleList[i] = particle;
            }

        }
    }

    public void Draw(SpriteBatch spriteBatch)
    {
        // Explosions use additive blending in world space through the camera matrix. The rotation
        // argument is the list index i in radians, so each sprite keeps a fixed turn that differs
        // from its neighbours, and (256,256) is the pivot in texture pixels.
        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive, null, null, null,null, camera.transformMatrix);
        for (int i = 0; i < particleList.Count; i++)
        {
            ParticleData p = particleList[i];
           
            spriteBatch.Draw(p.texture, p.Position, null, Color.White, i, new Vector2(256, 256), p.Scaling, SpriteEffects.None, 1);
        }
        spriteBatch.End();

        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive, null, null, null, null, camera.transformMatrix);
        for (int i = 0; i < smokeParticleList.Count; i++)
        {
            ParticleData p = smokeParticleList[i];
            
            // Smoke is tinted to 20% white, so additive blending adds only a fifth of the
            // texture's colour.
            spriteBatch.Draw(p.texture, p.Position, null, Color.White * 0.2f, i, new Vector2(256, 256), p.Scaling, SpriteEffects.None, 1);
        }
        spriteBatch.End();
        //making beam
        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
        // Beams use alpha blending and no transform matrix, so their positions are screen
        // coordinates rather than camera-relative, and each is tinted by its fading modColor.
        for (int i = 0; i < BeamParticleList.Count; i++)
        {
            ParticleData p = BeamParticleList[i];
            spriteBatch.Draw(p.texture, p.Position, null, p.modColor, i, new Vector2(256, 256), p.Scaling, SpriteEffects.None, 1);
        }
        spriteBatch.End();



    }
}
