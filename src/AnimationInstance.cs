using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dynamic2D
{
    /// <summary>
    /// Playback position within one Animation. Several instances may share one Animation.
    /// </summary>
    public class AnimationInstance
    {
        /// Animation that this is indexing
        public Animation Animation;

        /// Index into the animation's array of frames
        public int Frame;

        /// Accumulation of time
        public float Remainder = 0.0f;

        /// Speed multiplier to fps (1.0 = normal speed)
        public float PlaySpeed = 1.0f;

        public AnimationInstance( Animation _Animation )
        {
            Animation = _Animation;
        }
        public AnimationInstance( Animation _Animation, float _PlaySpeed )
        {
            Animation = _Animation;
            PlaySpeed = _PlaySpeed;
        }

        /// Add some amount of time, changing the frame as appropriate
        public void Update(TimeSpan timeSpan)
        {
            // Time is scaled by PlaySpeed before converting it to frames.
            Remainder += (float)timeSpan.TotalSeconds * PlaySpeed;
            // Adds whole frames only. At fps 10, a Remainder of 0.25 s adds 2 frames.
            Frame += (int)(Remainder * Animation.fps);

            if ( Animation.bRepeat )
                Frame %= Animation.Sprites.Length;
            // Keeps the time under one frame. At fps 10, 0.25 % 0.1 leaves 0.05.
            Remainder %= 1.0f / Animation.fps;
        }

        /// Draw this animation's current frame, or its last frame once a non-repeating one has ended.
        public void Draw( Game game, Vector2 position, float rotation, float scale, float layerDepth )
        {
            game.DrawObject(Animation.Sprites[Math.Min(Frame, Animation.Sprites.Length - 1)],position,rotation,scale,layerDepth);
        }

        /// Whether or not we've hit the end of a non-repeating animation.
        public bool HasEnded()
        {
            return Frame >= Animation.Sprites.Length;
        }
    }
}
