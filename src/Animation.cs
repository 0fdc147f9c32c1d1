using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dynamic2D
{
    /// <summary>
    /// Shared frame data. Per-object playback state lives in AnimationInstance.
    /// </summary>
    public class Animation
    {
        /// The frames of this animation
        public Sprite[] Sprites;

        /// Number of frames displayed per second
        public float fps;

        /// whether this animation repeats or just stops on its last frame
        public bool bRepeat = false;
    }
}
