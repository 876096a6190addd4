/*
 * Scene object that owns a private ParticleSystem sharing its camera and draws those particles
 * beneath its own sprite. Update advances the particles and then gives them the Laser's current
 * camera for the next Draw. The constructor starts at Vector2.Zero and sets scale 0.3 and velocity
 * 20 after the base constructor runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SpriteMoveSep19
{
    class Laser : SceneObject
    {
        ParticleSystem PS;

        
        public Laser(Game game,string textureName,Camera camera,float direction) :
            base(game, textureName, Vector2.Zero, camera, "") 
        {
            PS = new ParticleSystem(game, camera);
            scale = 0.3f;
            velocity = 20.0f;
        }

        public override void Initialize()
        {
            base.Initialize();
        }
        public override void LoadContent()
        {
            base.LoadContent();
        }
         public void FireLaser(GameTime gameTime,Vector2 startPos, Vector2 endPos)
        {
           
        }


        public override void Update(GameTime gameTime)
        {
            PS.Update(gameTime);
            PS.camera = camera;
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            PS.Draw(spriteBatch);
            base.Draw(spriteBatch);
        }
    }

}
