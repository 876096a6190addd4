using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using SpriteMoveSep19;

namespace SpriteMoveSep19.Effects.RainEffect
{
    /// <summary>
    /// Holds the cloud position and the list of raindrops the system generates.
    /// </summary>
    class RainSystemManager
    {
        //Position  of the cloud
        Vector2 position;
        //List of raindrops that the system generates
        List<RainDropPart> listOfRainDrops = new List<RainDropPart>();

    }
}
