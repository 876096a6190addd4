/*
 * Holds two bottle textures in static fields shared across the game. Load must run once with a
 * content manager before anything reads them, because both stay null until then.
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
    static class TextureManager
    {
        public static Texture2D BOTTLE_FILL;
        public static Texture2D BOTTLE_FRAME;

        public static void Load(ContentManager cm)
        {
            BOTTLE_FILL = cm.Load<Texture2D>("bottle_fill");
            BOTTLE_FRAME = cm.Load<Texture2D>("bottle_frame");
        }
    }
}
