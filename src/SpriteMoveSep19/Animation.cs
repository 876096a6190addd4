/*
 * Plays frame-by-frame animations cut from one sprite sheet laid out as a grid, where each row is
 * a named strip and each column a frame. The constructor derives the cell size from the sheet size
 * and the column and row counts. AddAnimation registers a row's rectangles under a name, Update
 * advances the frame index on a timer, and Draw renders the current frame of the strip named by
 * AnimationRunning. Draw needs that name to have been added first, because the dictionary lookup
 * throws for an unknown key.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SpriteMoveSep19
{
    class Animation
    {
        Texture2D spriteSheetTexture;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        Vector2 position;
        SpriteEffects spriteEffect;
        string stripName;
        int stripFrames;
        public string AnimationRunning
        {
            get { return stripName; }
            set { stripName = value; }
        }

        public int FramePerSecond
        {
            // Stores seconds per frame rather than the rate itself, so 15 gives about 0.067.
            set { timeToUpdate = 1f / value; }
        }

        int frameHeight;
        public int FrameHeight
        {
            get { return frameHeight; }
            set { frameHeight = value; }
        }
        int frameWidth;
        public int FrameWidth
        {
            get { return frameWidth; }
            set { frameWidth = value; }
        }

        float timeElapsed; //time since last update

        Color color = Color.White;
        float rotation = 0f;
        float scale = 1f;
        public Vector2 frameOrigin;
        Dictionary<string, Rectangle[]> animationStripList = new Dictionary<string, Rectangle[]>();
        int frameIndex = 0;
        public int FrameIndex
        {
            get { return frameIndex; }
        }

        public bool isLooping = false;

        float timeToUpdate = 0.05f; //update every 0.05 seconds.

        public Animation(Texture2D texture, int frameAmount, int stripAmount, float _rotation, float _scale, Vector2 _position)
        {
            spriteSheetTexture = texture;
            stripFrames = frameAmount; // amount of frames each strip has.
            scale = _scale;
            // Integer division: a 1024-pixel-wide sheet with 16 frames gives 64-pixel cells, and
            // any remainder pixels are never used.
            frameWidth = spriteSheetTexture.Width / stripFrames;
            frameHeight = spriteSheetTexture.Height / stripAmount;
            rotation = _rotation;
            position = _position;
            frameOrigin = new Vector2(frameWidth / 2, frameHeight / 2);
        }

        public void AddAnimation(string nameOfAnimation, int row)
        {
            Rectangle[] rectangles = new Rectangle[stripFrames];
            for (int i = 0; i < stripFrames; i++)
            {
                // Rows are counted from 1, so row 1 starts at y = 0.
                rectangles[i] = new Rectangle(i * frameWidth, (row - 1) * frameHeight, frameWidth, frameHeight);
            }
            // Adding a name that already exists throws.
            animationStripList.Add(nameOfAnimation, rectangles);
        }

        public void Update(GameTime gameTime, float _rotation)
        {
            timeElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
            rotation = _rotation;
            // Only one frame is advanced per call, and subtracting keeps the leftover time so the
            // frame timing does not drift.
            if (timeElapsed > timeToUpdate) // secs elapsed beyond tUpdate.
            {
                timeElapsed -= timeToUpdate;
                // A non-looping strip stops on its last frame, and switching AnimationRunning does
                // not reset frameIndex.
                if (frameIndex < stripFrames - 1)
                {
                    frameIndex++;
                }
                else if (isLooping)
                {
                    frameIndex = 0;
                }
            }
        }

        public void Draw(SpriteBatch batch)
        {
            batch.Draw(spriteSheetTexture, position, animationStripList[stripName][frameIndex], color, rotation, frameOrigin, scale, spriteEffect, 0);
        }
    }
}
