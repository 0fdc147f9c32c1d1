using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dynamic2D
{
    /// <summary>
    /// Shared template data. ConstructInstance builds a GameObject of GameObjectType from it, and
    /// PostAddToGame copies its fields.
    /// </summary>
    public class GameObjectBase
    {
        // The GameObject type that instances are constructed from
        public Type GameObjectType;

        /// Gets the initial sprite on initialization of a GameObject
        public Sprite sprite;

        /// Amount to draw on top of the background (1.0) or below the background (0.0).
        public float layerDepth = 0.5f;

        /// Radius to check the collisions on.
        public float collisionRadius = 0.0f;

        /// Constructs an instance from a given GameObject class.
        public GameObject ConstructInstance()
        {
            // GameObjectType needs a public constructor taking exactly this base's runtime type.
            // If none exists, GetConstructor returns null and Invoke throws
            // NullReferenceException.
            return (GameObject)(GameObjectType.GetConstructor(new Type[] { this.GetType() }).Invoke(new object[] { this }));
        }
    }
}
