using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpriteMoveSep19
{
    /// <summary>
    /// Runs the drunk level. The camera zoom is the drunk level: 0.8 is sober and each beer adds
    /// 0.2. Every update it sets the player's top speed, now and then makes a drunk player puke or
    /// fall over, and sobers the zoom back toward 0.8.
    /// </summary>
    class EventManager
    {
        const float SOBER_ZOOM = 0.8f;
        /// <summary>
        /// The zoom at which the bottle bar is full (zoom / 2 gives the percent).
        /// </summary>
        const float FULL_ZOOM = 2.0f;
        /// <summary>
        /// The distance Player.Bump pushes the player, so a building holds a sober player at its
        /// edge.
        /// </summary>
        const float SOBER_SPEED = 5f;
        /// <summary>
        /// Extra top speed for each unit of zoom above sober.
        /// </summary>
        const float DRUNK_SPEED = 5f;
        /// <summary>
        /// Zoom lost each update while above sober; one beer wears off in 1000 updates.
        /// </summary>
        const float SOBER_RATE = 0.0002f;
        /// <summary>
        /// Chance of an event in one update at full drunkenness; it scales down to 0 at sober.
        /// </summary>
        const double FULL_EVENT_CHANCE = 1.0 / 120;
        /// <summary>
        /// Debuff times in updates (frames), counted down by Player.
        /// </summary>
        const int PUKE_TIME = 120;
        const int FALL_TIME = 90;

        /// <summary>
        /// Bottle bar on screen, clear of the minimap, the pause button and the HUD text.
        /// </summary>
        static readonly Point BAR_POSITION = new Point(20, 800);

        static Random rand = new Random();

        Player m_player;

        public void SetPlayer(Player player)
        {
            m_player = player;
        }

        /// <summary>
        /// Takes the current zoom and returns the zoom to use.
        /// </summary>
        public float Update(float zoom)
        {
            float drunkLevel = Math.Max(0f, zoom - SOBER_ZOOM);
            m_player.m_speed = SOBER_SPEED + drunkLevel * DRUNK_SPEED;

            if (drunkLevel > 0 && m_player.m_pukes == false && m_player.m_fellOver == false)
            {
                // The drunker the player, the more often an event starts.
                if (rand.NextDouble() < FULL_EVENT_CHANCE * drunkLevel / (FULL_ZOOM - SOBER_ZOOM))
                {
                    if (rand.Next(2) == 0)
                    {
                        m_player.m_pukes = true;
                        m_player.m_debuffTime = PUKE_TIME;
                    }
                    else
                    {
                        m_player.m_fellOver = true;
                        m_player.m_debuffTime = FALL_TIME;
                        m_player.camera.cameraBump();
                    }
                }
            }

            if (zoom > SOBER_ZOOM)
            {
                zoom = Math.Max(SOBER_ZOOM, zoom - SOBER_RATE);
            }
            return zoom;
        }

        /// <summary>
        /// Draws the bottle frame and over it the fill, from the bottom up to percent (0 to 100).
        /// Called inside the caller's Begin and End.
        /// </summary>
        public static void DrawDrunkBar(int percent, SpriteBatch spriteBatch)
        {
            Texture2D frame = TextureManager.BOTTLE_FRAME;
            Texture2D fill = TextureManager.BOTTLE_FILL;
            int fillHeight = fill.Height * MathHelper.Clamp(percent, 0, 100) / 100;

            spriteBatch.Draw(frame, BAR_POSITION.ToVector2(), Color.White);
            spriteBatch.Draw(fill,
                new Rectangle(BAR_POSITION.X, BAR_POSITION.Y + fill.Height - fillHeight, fill.Width, fillHeight),
                new Rectangle(0, fill.Height - fillHeight, fill.Width, fillHeight),
                Color.White);
        }
    }
}
