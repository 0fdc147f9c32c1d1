using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dynamic2D
{
    /// <summary>
    /// Base type for everything the game updates, draws and collides. An instance is built from a
    /// GameObjectBase and joins the game only through AddToGame.
    /// </summary>
    public class GameObject
    {
        /// Is this still alive
        public bool bActive;

        /// The game this is in
        protected Game game;

        /// Linked list node in the global list of game objects for faster access.
        protected LinkedListNode<GameObject> gameObjectNode;

        /// The base object that this game object inherits from.
        public GameObjectBase BaseObject;

        /// The sprite that this game object will be drawing.
        public Sprite sprite;

        /// Amount to draw on top of background (1.0) or below background (0.0).
        public float layerDepth = 0.5f;

        /// How the object is rotated in the game's plane
        public float rotation;

        /// Scale of the object size
        public float scale = 1.0f;

        /// Radius of the collision circle.
        public float collisionRadius = 1.0f;

        /// Position in World
        public Vector2 position = Vector2.Zero;

        /// Velocity of the game object
        public Vector2 velocity = Vector2.Zero;

        /// The velocity of this object's rotation
        public float rotVelocity = 0.0f;

        /// Rotates a local offset by this object's rotation and moves it to this object's position.
        public Vector2 TransformLocalToWorld( Vector2 local )
        {
            // Standard 2D rotation by the object's angle. For rotation = pi/2, local (1, 0)
            // becomes about (0, 1) before the position is added.
            Vector2 rotated = new Vector2((float)Math.Cos(rotation)*local.X + (float)-Math.Sin(rotation)*local.Y,
                                          (float)Math.Sin(rotation)*local.X + (float)Math.Cos(rotation)*local.Y);
            return rotated + position; 
        }

        /// Construct with the supplied base object.
        public GameObject(GameObjectBase _BaseObject)
        {
            BaseObject = _BaseObject;
            // The node is made once and reused, so the object can be unlinked without searching
            // the list. It can sit in only one list at a time, so calling AddToGame twice without
            // removal throws.
            gameObjectNode = new LinkedListNode<GameObject>(this);
        }

        /// Add this to the game's lists so it can be updated and drawn
        /// and receive collision.
        public void AddToGame(Game _game)
        {
            // Must be set before PostAddToGame so overrides see the object as alive.
            bActive = true;
            game = _game;
            game.GameObjects.AddLast(gameObjectNode);

            // Runs last, so overrides can rely on game and the list entry being set.
            PostAddToGame();
        }
        public virtual void PostAddToGame()
        {
            // Copies the base values, overwriting anything set on this instance before AddToGame.
            sprite = BaseObject.sprite;
            layerDepth = BaseObject.layerDepth;
            collisionRadius = BaseObject.collisionRadius;
        }

        /// Remove this game object at the end of the current Update().
        public void RemoveFromGame()
        {
            // Only marks the object; Game.Update unlinks it after the update loop, so iteration in
            // progress is never broken.
            bActive = false;
        }

        /// Cleanup at the end of Update, after this has been taken out of the game's list.
        public virtual void PostRemoveFromGame()
        {
            // Draw needs game, so a removed object must not be drawn again unless it is added
            // back.
            game = null;
        }

        /// Returns whether this object is still alive.
        public bool IsActive()
        {
            return bActive;
        }

        /// Called every frame to simulate this game object.
        public virtual void Update(GameTime gameTime)
        {
            /// Subclasses should call the base version (which updates the position)
            /// after its own update.
            position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Both steps scale by elapsed seconds, so velocity is in world units per second and
            // rotVelocity in radians per second.
            rotation += rotVelocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        /// Called every frame to draw this game object.
        public virtual void Draw(GameTime gameTime)
        {
            // Objects without a sprite are kept and simulated but draw nothing.
            if (sprite != null)
                game.DrawObject(sprite, position, rotation, scale, layerDepth);
        }

        /// Whether this is collidable.
        public virtual bool CanCollide()
        {
            // A radius of zero or below turns collision off for this object.
            return (collisionRadius > 0.0f);
        }

        /// Whether this can collide with a given other game object.
        public virtual bool CanCollideWith(GameObject other)
        {
            // Game tests this both ways, so either side can veto a pair.
            return true;
        }

        /// Called during collision detection if this object is colliding with something.
        public virtual void NotifyCollision(GameObject other)
        {
        }
    }
}
