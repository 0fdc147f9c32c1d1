using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dynamic2D
{
    /// <summary>
    /// A GameObject that ignores collisions with whatever object fired it.
    /// </summary>
    public abstract class Bullet : GameObject
    {
        /// <summary>
        /// When null, no other object matches it, so every object can be hit.
        /// </summary>
        public GameObject owner;

        /// Constructs this with a given base object.
        public Bullet(GameObjectBase _BaseObject)
            : base(_BaseObject)
        {
        }

        /// Can't collide with the owner
        public override bool CanCollideWith(GameObject other)
        {
            // Reference comparison, so only the exact owner instance is excluded.
            if (other != owner)
                return true;
            return false;
        }
    }
}
