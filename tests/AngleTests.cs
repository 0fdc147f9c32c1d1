/*
 * Pins down the angle convention: angle zero points up (negative Y) and a quarter turn points
 * right, so angles grow clockwise on screen. AngleFromVector2 inverts this whatever the vector's
 * length, and TransformLocalToWorld rotates a local offset before adding the position.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Dynamic2D.Tests
{
    public class AngleTests
    {
        [Fact]
        public void AngleZeroPointsUpAndQuarterTurnRight()
        {
            Vector2 up = Game.Vector2FromAngle(0.0f);
            Vector2 right = Game.Vector2FromAngle(MathHelper.PiOver2);
            Assert.Equal(0.0f, up.X, 5);
            Assert.Equal(-1.0f, up.Y, 5);
            Assert.Equal(1.0f, right.X, 5);
            Assert.Equal(0.0f, right.Y, 5);
        }

        [Fact]
        public void AngleFromVector2InvertsVector2FromAngle()
        {
            Assert.Equal(0.0f, Game.AngleFromVector2(new Vector2(0.0f, -1.0f)), 5);
            Assert.Equal(MathHelper.PiOver2, Game.AngleFromVector2(new Vector2(3.0f, 0.0f)), 5);
        }

        [Fact]
        public void TransformLocalToWorldRotatesThenMovesToThePosition()
        {
            // Rotating (1, 2) by a quarter turn gives (-2, 1); adding the position (10, 20) gives
            // (8, 21).
            GameObject turned = new GameObject(null) { rotation = MathHelper.PiOver2, position = new Vector2(10.0f, 20.0f) };
            Vector2 world = turned.TransformLocalToWorld(new Vector2(1.0f, 2.0f));
            Assert.Equal(8.0f, world.X, 4);
            Assert.Equal(21.0f, world.Y, 4);
        }
    }
}
