using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Dynamic2D
{
    /// <summary>
    /// Owns the object list and the camera, and runs input, pause, collision, update, removal and
    /// drawing each frame.
    /// </summary>
    public class Game : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Unit vector for an angle, where angle 0 points up (0, -1).
        /// </summary>
        /// <param name="fAngle">
        ///  Angle in radians
        /// </param>
        public static Vector2 Vector2FromAngle(float fAngle)
        {
            // Angle 0 points up (0, -1) because screen Y grows downward. pi/2 gives (1, 0).
            return new Vector2((float)Math.Sin(fAngle), (float)-Math.Cos(fAngle));
        }

        /// <summary>
        /// Angle of a vector == Atan2(Vector.X, -Vector.Y)
        /// </summary>
        /// <param name="vector">
        ///  Vector whose direction is measured
        /// </param>
        public static float AngleFromVector2(Vector2 vector)
        {
            // Inverts Vector2FromAngle, so (0, -1) gives 0 and (1, 0) gives pi/2.
            return (float)Math.Atan2(vector.X,-vector.Y);
        }

        GraphicsDeviceManager graphicsManager;                  // Sets up the window and the graphics device
        public SpriteBatch spriteBatch { get; protected set; }  // Draws every sprite of the frame

        public bool bPause = false;                             // Whether or not the game is paused

        public TimeSpan PlayTime = TimeSpan.Zero;

        /// Input snapshots, for game pad and keyboard.
        public GamePadState gamePadState;
        public GamePadState prevGamePadState;
        public KeyboardState keyboardState;
        public KeyboardState prevKeyboardState;

        /// This is public so that subclasses of GameObject have easy access to "add".
        public LinkedList<GameObject> GameObjects = new LinkedList<GameObject>();

        /// Interface to a random number generator.
        public Random random = new Random();

        /// The position of the camera in the game.
        public Vector2 cameraPosition = Vector2.Zero;

        public Game()
        {
            graphicsManager = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            graphicsManager.PreferredBackBufferWidth = 1280;
            graphicsManager.PreferredBackBufferHeight = 720;
            graphicsManager.ApplyChanges();

            // SpriteBatch needs GraphicsDevice, which is ready once base.Initialize has run.
            base.Initialize();
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        protected override void LoadContent()
        {
        }

        protected override void UnloadContent()
        {
        }


        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // States are read every frame even when the window is inactive, so the edge checks
            // stay current.
            gamePadState = GamePad.GetState(PlayerIndex.One, GamePadDeadZone.Circular);
            keyboardState = Keyboard.GetState(PlayerIndex.One);

            // Only handle input and simulate while the window is active.
            if (IsActive)
            {
                // Edge detection: pause toggles only on the frame the button goes down, not while
                // it is held.
                if ((gamePadState.Buttons.Start == ButtonState.Pressed && prevGamePadState.Buttons.Start != ButtonState.Pressed) ||
                    (keyboardState.IsKeyDown(Keys.P) && !prevKeyboardState.IsKeyDown(Keys.P)))
                {
                    bPause = !bPause;
                }

                // A linked list of game objects is used so that any object can 
                // be freely removed without a performance penalty during the iteration.
                LinkedListNode<GameObject> node, next;

                // While paused, PlayTime, collisions, updates and removals all stop, but drawing
                // continues.
                if (!bPause)
                {
                    PlayTime += gameTime.ElapsedGameTime;

                    // Call the subclass's update logic before updating GameObjects.
                    UpdateGame(gameTime);

                    // Next, process collisions.
                    UpdateCollision(gameTime);

                    // Then, update all current game objects.
                    for (node = GameObjects.First; node != null; node = node.Next)
                        if (node.Value.IsActive()) node.Value.Update(gameTime);

                    // Then, remove any objects that are no longer wanted
                    for (node = GameObjects.First; node != null; node = next)
                    {
                        // Next is saved before Remove, because a removed node no longer links to
                        // the rest of the list.
                        next = node.Next;
                        if (!node.Value.IsActive())
                        {
                            GameObjects.Remove(node);
                            // Called after unlinking, so the cleanup may add the object back or
                            // set game to null.
                            node.Value.PostRemoveFromGame();
                        }
                    }
                }
            }

            // Lastly, save the gamepad state.
            prevGamePadState = gamePadState;
            // Saved even when paused or inactive, so a press is not seen again on the next frame.
            prevKeyboardState = keyboardState;
        }

        protected virtual void UpdateGame(GameTime gameTime)
        {
            // Empty default implementation; override in subclass to do something here.
        }

        /// <summary>
        /// Visits every unordered pair once, by starting the inner loop after node1. Objects
        /// removed in a callback stay in the list until Update ends, so they are skipped here by
        /// the IsActive checks.
        /// </summary>
        protected void UpdateCollision(GameTime gameTime)
        {
            // This is a naive implementation that just tests every object against every other object.
            LinkedListNode<GameObject> node1, node2;
            for (node1 = this.GameObjects.First; node1 != null; node1 = node1.Next)
            {
                GameObject object1 = node1.Value;
                if (object1.IsActive() && object1.CanCollide())
                {
                    for (node2 = node1.Next; node2 != null; node2 = node2.Next)
                    {
                        GameObject object2 = node2.Value;
                        if (object2.IsActive() && object2.CanCollide() &&
                            object1.CanCollideWith(object2) && object2.CanCollideWith(object1))
                        {
                            // Squared distances avoid a square root. Radii 3 and 4 collide when
                            // the squared distance is at most 49. Touching counts as a hit.
                            float radii = object1.collisionRadius + object2.collisionRadius;
                            if (Vector2.DistanceSquared(object1.position, object2.position) <= radii*radii )
                            {
                                object1.NotifyCollision(object2);
                                // If the first callback removed either object, the second callback
                                // is skipped.
                                if (object1.IsActive() && object2.IsActive())
                                    object2.NotifyCollision(object1);
                                if (!object1.IsActive()) break;		// object1 removed; don't check against any other objects
                            }
                        }
                    }
                }
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            graphicsManager.GraphicsDevice.Clear(Color.CornflowerBlue);

            // FrontToBack sorting puts higher layerDepth on top. LinearWrap lets source rectangles
            // larger than the texture tile.
            spriteBatch.Begin(
                SpriteSortMode.FrontToBack, 
                BlendState.AlphaBlend, 
                SamplerState.LinearWrap, 
                null, 
                null
            );

            // Draws inactive objects that are still in the list, because removal happens only
            // during Update.
            foreach (var item in GameObjects)
                item.Draw(gameTime);

            spriteBatch.End();
            base.Draw(gameTime);
        }

        public void DrawObject(Sprite sprite, Vector2 position, float rotation, float scale, float layerDepth)
        {
            // Adjust the position relative to the camera
            position = position - cameraPosition + new Vector2(this.GraphicsDevice.Viewport.Width / 2, this.GraphicsDevice.Viewport.Height / 2);

            spriteBatch.Draw(sprite.texture, position,
                             sprite.sourceRect, sprite.color,
                             rotation, sprite.vOrigin, scale, SpriteEffects.None, layerDepth);
        }

        /// <summary>
        /// Same as the float overload, but with separate X and Y scale.
        /// </summary>
        public void DrawObject(Sprite sprite, Vector2 position, float rotation, Vector2 scale, float layerDepth)
        {
            // Adjust the position relative to the camera
            position = position - cameraPosition + new Vector2(this.GraphicsDevice.Viewport.Width / 2, this.GraphicsDevice.Viewport.Height / 2);

            spriteBatch.Draw(sprite.texture, position,
                             sprite.sourceRect, sprite.color,
                             rotation, sprite.vOrigin, scale, SpriteEffects.None, layerDepth);
        }

        // Specialized draw to handle background (which we want to have stretch across whole
        // screen rather than cycling it)
        public void DrawBackground(Sprite sprite, float rotation, float layerDepth)
        {
            // The destination rectangle stretches the sprite to fill the viewport, ignoring the
            // camera.
            Rectangle stretch = new Rectangle(
                0,
                0,
                GraphicsDevice.Viewport.Width,
                GraphicsDevice.Viewport.Height);

            spriteBatch.Draw(sprite.texture, stretch,
                             sprite.sourceRect, sprite.color,
                             rotation, sprite.vOrigin, SpriteEffects.None, layerDepth);
        }
    }
}
