using System;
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
            AnimationInstance repeating = new AnimationInstance(ThreeFrames(true));
            repeating.Update(TimeSpan.FromSeconds(1.0));
            Assert.Equal(1, repeating.Frame);
            Assert.False(repeating.HasEnded());

            AnimationInstance once = new AnimationInstance(ThreeFrames(false));
            once.Update(TimeSpan.FromSeconds(0.5));
            Assert.False(once.HasEnded());
            once.Update(TimeSpan.FromSeconds(0.25));
            Assert.True(once.HasEnded());
        }
    }
}
