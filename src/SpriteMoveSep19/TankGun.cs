/*
 * A turret weapon that owns its live shell bullets and laser bolts, updates and draws them, and
 * switches fire mode on key presses. Fire adds a projectile for the current mode, while AIFire
 * always adds a shell. Scene reads ListOfBullets to test hits and removes the dead bullets.
 * GunState values select the mode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace SpriteMoveSep19
{
    public enum GunState
    {
        Shell = 0,
        Laser = 1,
        MachineGun = 2
    }

    enum TankAiState
    {
        Chasing = 0,
        Idle = 1,
        Wander = 2,
        ChaseFire = 3,
        Evade = 4,
        Destroyed = 5
    }

    class TankGun : SceneObject
    {
        public List<Bullet> ListOfBullets {
            set { listOfBullets = value; }
            get { return listOfBullets; }
        }
        public List<Bolt> ListOfBolts
        {
            set { listOfBolts = value; }
            get { return listOfBolts; }
        }
        public Laser laser;
        
        List<Bullet> listOfBullets = new List<Bullet>();
        List<Bolt> listOfBolts = new List<Bolt>();
        public GunState gunstate = GunState.Shell;

        public TankGun(Game game, string textureName, Camera camera)
            : base(game, textureName, new Vector2(100, 100), camera, "")
        {
            laser = new Laser(game, textureName, camera, 0f);
        }
        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            
            foreach(Bullet b in listOfBullets)
            {
                b.Update(gameTime);
            }

            foreach(Bolt b in ListOfBolts)
            {
                b.Update(gameTime);
            }

            // Keys are read after projectiles update, so a mode switch takes effect on the next
            // Fire call.
            DoGunControls();

            base.Update(gameTime);
        }

        private void DoGunControls()
        {
            // Each mode changes only on the frame its key goes down, compared with the inherited
            // oldState. The third mode uses NumPad3, not D3.
            KeyboardState state = Keyboard.GetState();

                if (state.IsKeyDown(Keys.D1))
                {
                    if (!oldState.IsKeyDown(Keys.D1))
                    {
                        gunstate = GunState.Shell;
                    }
                }
                if (state.IsKeyDown(Keys.D2))
                {   
                    if (!oldState.IsKeyDown(Keys.D2))
                    {
                        gunstate = GunState.Laser;
                    }
                }
                if (state.IsKeyDown(Keys.NumPad3))
                {
                    if (!oldState.IsKeyDown(Keys.NumPad3))
                    {
                        gunstate = GunState.MachineGun;
                    }     
                }

            oldState = state;
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            foreach (Bullet b in listOfBullets)
            {
                b.Draw(spriteBatch);
            }

            foreach (Bolt b in ListOfBolts)
            {
                b.Draw(game, spriteBatch, camera);
            }
            base.Draw(spriteBatch);
        }
        
        
        public void Fire(Vector2 startPos, Vector2 mouseWorldPos)
        {
            if (gunstate == GunState.Shell)
            {
                // Shells start at startPos but take the gun's own rotation.
                listOfBullets.Add(new Bullet(game, "bullet", camera, this.rotation, startPos));
            }
            else if(gunstate == GunState.Laser)
            {
                // Bolts start at the gun's position, not startPos, and aim at mouseWorldPos.
                listOfBolts.Add(new Bolt(game, this.position, mouseWorldPos, 5f, 10, true));
               
            }
            else if(gunstate == GunState.MachineGun)
            {

            }
        }

        public void AIFire(Vector2 startPos)
        {
            // Ignores gunstate and always adds a shell.
            listOfBullets.Add(new Bullet(game, "bullet", camera, this.rotation, startPos));
        }
    }
}
