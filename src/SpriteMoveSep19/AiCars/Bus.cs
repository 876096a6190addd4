/*
 * Drives a bus around a looping list of BusNode waypoints. Update runs a small state machine: Idle
 * aims at the next node once. Moves advances through SceneObject.Update until the bus is within
 * BusNode.s_triggerZone of that node. A Stop node switches the bus to StoppedToServe, which counts
 * down update calls before it re-aims and moves on. Rotation is kept in degrees for SceneObject,
 * and Draw layers a red circle, particles, the animation and the base texture.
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
namespace SpriteMoveSep19.AiCars
{
    class Bus : SceneObject
    {
        private const float TURN_SPEED = 3;
        private const float MOVE_SPEED = 5;
        /// <summary>
        /// Counted in Update calls, not seconds: at 60 updates per second, 700 is about 11.7
        /// seconds.
        /// </summary>
        private const int M_MAX_WAIT_TIME = 700;

        private ParticleSystem m_particleSys;
        private Animation m_busAnim;
        public State m_state;
        private Texture2D m_busTexture;
        private List<BusNode> m_busNodes;
        public bool m_isPlayerIn;

        public Bus(Game _game, Vector2 startPosition, Camera camera)
            : base(_game, "TankBase", startPosition, camera,
           "get in for free ride"
        )
        {
            m_busNodes = new List<BusNode>();
            m_busNodes.Add(new BusNode(startPosition.X, startPosition.Y));

            m_state = State.Idle;

            m_busTexture = game.Content.Load<Texture2D>("school_bus");

            m_busAnim = new Animation(m_busTexture, 2, 1, rotation, 4, position);
            m_busAnim.AddAnimation("on", 1);
            m_busAnim.AnimationRunning = "on";
            m_busAnim.isLooping = true;
            m_busAnim.FramePerSecond = 1;

            m_particleSys = new ParticleSystem(_game, camera);
            m_isPlayerIn = false;
        }

        /// <summary>
        /// Replaces the constructor's one-node list; Update reads the node after m_nodeVisited, so
        /// the path needs at least two nodes.
        /// </summary>
        public void LoadPath(List<BusNode> path)
        {
            m_busNodes = path;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        /// <summary>
        /// Index of the last node reached; every state aims the bus at m_nodeVisited + 1.
        /// </summary>
        private int m_nodeVisited = 0;
        Random m_ran = new Random();
        private int m_waitTime = 0;
        public override void Update(GameTime gameTime)
        {
            Vector2 direction;
            if (m_state == State.Idle)
            {
                direction = Vector2.Normalize(new Vector2(m_busNodes[m_nodeVisited + 1].m_position.X - position.X, m_busNodes[m_nodeVisited + 1].m_position.Y - position.Y));
                // Atan2 gives radians, converted to degrees because SceneObject.Update converts
                // back; e.g. direction (0,1) gives 90, moving down the screen.
                rotation = (float)(Math.Atan2(direction.Y, direction.X) * 180 / Math.PI);
                m_state = State.Moves;
            }

            if (m_state == State.Moves)
            {
                velocity = MOVE_SPEED;

                // Each step moves 5 units while the zone radius is 10, so a straight approach
                // cannot step past a node unseen.
                if (Vector2.Distance(position, m_busNodes[m_nodeVisited + 1].m_position) < BusNode.s_triggerZone)
                {
                    m_nodeVisited++;
                    // Reaching the last node counts as reaching node 0: with four nodes, arriving
                    // at index 3 resets to 0, and node 0's type decides whether to stop or turn.
                    if (m_nodeVisited == m_busNodes.Count - 1) m_nodeVisited = 0;

                    if (m_busNodes[m_nodeVisited].m_type == BusNode.Type.Stop)
                    {
                        m_state = State.StoppedToServe;
                        m_waitTime = M_MAX_WAIT_TIME;
                    }
                    else if (m_busNodes[m_nodeVisited].m_type == BusNode.Type.TurnPoint)
                    {
                        direction = Vector2.Normalize(new Vector2(m_busNodes[m_nodeVisited + 1].m_position.X - position.X, m_busNodes[m_nodeVisited + 1].m_position.Y - position.Y));
                        rotation = (float)(Math.Atan2(direction.Y, direction.X) * 180 / Math.PI);
                    }
                }


                m_busAnim.Position = position;
                m_busAnim.Update(gameTime, MathHelper.ToRadians(rotation));
                // base.Update is called only in Moves, so while stopped the bus keeps velocity 5
                // but does not move.
                base.Update(gameTime);
            }

            if (m_state == State.StoppedToServe)
            {
                // Decrements once per update; at zero it re-aims, since the heading still points
                // at the stop it just reached.
                if (m_waitTime > 0) m_waitTime--;
                else
                {
                    direction = Vector2.Normalize(new Vector2(m_busNodes[m_nodeVisited + 1].m_position.X - position.X, m_busNodes[m_nodeVisited + 1].m_position.Y - position.Y));
                    rotation = (float)(Math.Atan2(direction.Y, direction.X) * 180 / Math.PI);
                    m_state = State.Moves;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Additive blending is for the circle only; the second Begin restores default blending
            // for the animation.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive, null, null, null, null, camera.transformMatrix);
            Circle.DrawCircle(game, spriteBatch, Color.Red, 10, position, 130, 32);
            spriteBatch.End();
            m_particleSys.Draw(spriteBatch);

            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null, camera.transformMatrix);
            m_busAnim.Draw(spriteBatch);
            spriteBatch.End();
            base.Draw(spriteBatch);
        }

        public enum State
        {
            Idle,
            StoppedToServe,
            Moves,
        }
    }
}
