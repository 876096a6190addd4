/*
 * Shows a text message at a world position while one target object's bounds overlap a circular
 * area. targetObject must be given a single SceneObject before the first Update, because Update
 * reads triggerObject.bounds. Each frame Update sets Message to the stored text while the target
 * is inside, and to empty otherwise. Draw prints it through the trigger's own sprite batch with
 * the camera transform.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SpriteMoveSep19
{
    enum TriggerType
    {
        once = 0,
        multiple = 1
    }

    class Trigger : SceneObject
    {
        public BoundingCircle triggerArea;
        string Message;
        string savedMessage;

        bool isOnce = false;
        bool isTriggered = false;

        SpriteBatch batch;
        TriggerType typeIs = TriggerType.once;
        SceneObject triggerObject;

        List<SceneObject> triggerObjects = new List<SceneObject>();

        Color color;

        float aliveTime;
        float timeElapsed;

        public Trigger(Game game, Vector2 _position, Camera _camera, float size, TriggerType type, string message, Color _color, float _aliveTime )
            : base(game, "building", _position, _camera, "")
        {
            // The area's radius is size. The text is kept in savedMessage and copied into Message
            // only while the trigger is active.
            triggerArea = new BoundingCircle(_position, size);
            typeIs = type;
            savedMessage = message;

            font = game.Content.Load<SpriteFont>("font");
            // This private batch lets Draw apply the camera transform apart from the caller's
            // batch.
            batch = new SpriteBatch(game.GraphicsDevice);

            position = _position;
            color = _color;

            aliveTime = _aliveTime;

            camera = _camera;
        }
        public override void Update(GameTime gameTime)
        {
            // Overlap is checked again every frame, so the message hides as soon as the target
            // leaves.
            if (triggerArea.Intersects(triggerObject.bounds))
            {
                isTriggered = true;
            }
            else
            {
                isTriggered = false; 
            }

            if(isTriggered)
            {
                if(typeIs == TriggerType.once)
                {
                    isOnce = true;
                    Message = savedMessage;
                }
                if(typeIs == TriggerType.multiple)
                {
                    isOnce = true;
                    Message = savedMessage;
                }
            }
            else
            {
                Message = "";
            }

            base.Update(gameTime);
        }

        public void targetObject(SceneObject obj)
        {
            triggerObject = obj;
        }
        public void targetObject(List<SceneObject> objList)
        {
            triggerObjects = objList;
        }

        /// <summary>
        /// Drawing goes through the trigger's own batch, and the text sits at the trigger's
        /// position in the given color.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            batch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, camera.transformMatrix);
            // Either type sets isOnce on its first trigger, and it stays true afterwards. So text
            // draws whenever the target is inside.
            if(isTriggered && isOnce)
            {
                batch.DrawString(font, Message, position, color);
            }
            batch.End();
        }
        
    }
}
