/*
 * Checks how AnimationInstance turns elapsed time into frames. It scales the time by the instance
 * speed and advances whole frames at the animation's fps, keeping the leftover scaled seconds in
 * Remainder. A repeating animation wraps its frame index. Otherwise it runs past the last frame,
 * counts as ended and is drawn holding its last frame.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace Dynamic2D.Tests
{
    public class AnimationTests
    {
        // Four frames a second: a frame lasts 0.25 s, and every time used here is exact in binary.
        static Animation ThreeFrames(bool repeat) => new Animation { Sprites = new Sprite[3], fps = 4.0f, bRepeat = repeat };

        [Fact]
        public void UpdateAddsWholeFramesOfScaledTimeAndKeepsTheRest()
        {
            // At speed 2, 0.3125 s becomes 0.625 s, which is 2.5 frames of 0.25 s: Frame 2 with
            // 0.125 s left over. The next 0.0625 s adds 0.125 s, completing one more frame
            // exactly.
            AnimationInstance instance = new AnimationInstance(ThreeFrames(false), 2.0f);

            instance.Update(TimeSpan.FromSeconds(0.3125));
            Assert.Equal(2, instance.Frame);
            Assert.Equal(0.125f, instance.Remainder);

            instance.Update(TimeSpan.FromSeconds(0.0625));
            Assert.Equal(3, instance.Frame);
            Assert.Equal(0.0f, instance.Remainder);
        }

        [Fact]
        public void RepeatingWrapsAndOtherwiseEndsPastTheLastFrame()
        {
            // One second at 4 fps is four frames, and with three frames 4 wraps to 1.
            AnimationInstance repeating = new AnimationInstance(ThreeFrames(true));
            repeating.Update(TimeSpan.FromSeconds(1.0));
            Assert.Equal(1, repeating.Frame);
            Assert.False(repeating.HasEnded());

            // Frames 0 to 2 exist; 0.5 s reaches frame 2, still showing, and another 0.25 s
            // reaches frame 3, past the end.
            AnimationInstance once = new AnimationInstance(ThreeFrames(false));
            once.Update(TimeSpan.FromSeconds(0.5));
            Assert.False(once.HasEnded());
            once.Update(TimeSpan.FromSeconds(0.25));
            Assert.True(once.HasEnded());
        }

        public class Animated : GameObject
        {
            public AnimationInstance animation;
            public Animated(GameObjectBase _BaseObject) : base(_BaseObject) { }
            public override void Draw(GameTime gameTime) => animation.Draw(game, position, rotation, scale, layerDepth);
        }

        [Fact]
        public void EndedAnimationHoldsItsLastFrame()
        {
            using (TestGame game = new TestGame())
            {
                Animated rock = game.Add<Animated>(Vector2.Zero);
                Sprite[] frames = { new Sprite(game.white, Color.Red), new Sprite(game.white, Color.Lime) };
                rock.animation = new AnimationInstance(new Animation { Sprites = frames, fps = 4.0f });
                // Four frames ahead of a two-frame animation; the centre pixel must still show the
                // second, lime frame.
                rock.animation.Update(TimeSpan.FromSeconds(1.0));
                Assert.True(rock.animation.HasEnded());

                game.RunOneFrame();

                Assert.Equal(Color.Lime, game.Pixel(TestGame.Size / 2, TestGame.Size / 2));
            }
        }
    }
}
