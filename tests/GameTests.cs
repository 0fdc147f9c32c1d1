/*
 * Tests the frame loop and object lifetime. A frame moves and turns objects by velocity times
 * elapsed play time, and instances take the template's sprite by reference and copy its depth and
 * radius. Objects marked by RemoveFromGame skip the update, leave the list after the frame and get
 * PostRemoveFromGame. A pause freezes play time, movement and removals but still draws.
 * Construction without the template constructor and a second AddToGame both throw.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace Dynamic2D.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Has only a parameterless constructor, which ConstructInstance does not find, so it
        /// throws NullReferenceException.
        /// </summary>
        public class NoTemplateConstructor : GameObject
        {
            public NoTemplateConstructor() : base(null) { }
        }

        [Fact]
        public void FrameMovesAndTurnsObjectsThatTookTheirBaseValues()
        {
            using (TestGame game = new TestGame())
            {
                Probe mover = game.Add<Probe>(Vector2.Zero, 3.0f, Color.Red, 0.25f);
                mover.velocity = new Vector2(60.0f, -30.0f);
                mover.rotVelocity = 2.0f;
                TimeSpan before = game.PlayTime;

                game.RunOneFrame();

                // Expected motion comes from the measured play-time step, so the checks hold
                // whatever length the frame takes.
                float seconds = (float)(game.PlayTime - before).TotalSeconds;
                Assert.True(seconds > 0.0f);
                Assert.Equal(60.0f * seconds, mover.position.X, 4);
                Assert.Equal(-30.0f * seconds, mover.position.Y, 4);
                Assert.Equal(2.0f * seconds, mover.rotation, 4);
                // Requires the same sprite object, not a copy.
                Assert.Same(mover.BaseObject.sprite, mover.sprite);
                Assert.Equal(0.25f, mover.layerDepth);
                Assert.Equal(3.0f, mover.collisionRadius);
            }
        }

        [Fact]
        public void RemovedObjectIsNotUpdatedAndLeavesAfterTheFrame()
        {
            using (TestGame game = new TestGame())
            {
                Probe kept = game.Add<Probe>(Vector2.Zero);
                Probe gone = game.Add<Probe>(Vector2.Zero);
                gone.velocity = new Vector2(60.0f, 0.0f);
                gone.RemoveFromGame();

                game.RunOneFrame();

                Assert.Equal(new GameObject[] { kept }, game.GameObjects);
                Assert.True(gone.removed);
                Assert.False(kept.removed);
                // A velocity of 60 left no trace, so the marked object was skipped in the update.
                Assert.Equal(Vector2.Zero, gone.position);
            }
        }

        [Fact]
        public void PauseStopsTheFrameButNotTheDrawing()
        {
            using (TestGame game = new TestGame())
            {
                Probe mover = game.Add<Probe>(Vector2.Zero, 0.0f, Color.Red);
                mover.velocity = new Vector2(60.0f, 0.0f);
                Probe marked = game.Add<Probe>(new Vector2(100.0f, 100.0f));
                marked.RemoveFromGame();
                game.bPause = true;
                TimeSpan before = game.PlayTime;

                game.RunOneFrame();

                Assert.Equal(before, game.PlayTime);
                Assert.Equal(Vector2.Zero, mover.position);
                // The pending removal is not carried out while paused; the object stays listed and
                // PostRemoveFromGame has not run.
                Assert.Contains(marked, game.GameObjects);
                Assert.False(marked.removed);
                // The mover, still at the origin, shows at the centre pixel, so drawing ran during
                // the pause.
                Assert.Equal(Color.Red, game.Pixel(TestGame.Size / 2, TestGame.Size / 2));
            }
        }

        [Fact]
        public void ConstructInstanceNeedsTheTemplateConstructor()
        {
            GameObjectBase template = new GameObjectBase { GameObjectType = typeof(NoTemplateConstructor) };
            Assert.Throws<NullReferenceException>(() => template.ConstructInstance());
        }

        [Fact]
        public void AddingAnObjectTwiceThrows()
        {
            using (TestGame game = new TestGame())
            {
                Probe probe = game.Add<Probe>(Vector2.Zero);
                Assert.Throws<InvalidOperationException>(() => probe.AddToGame(game));
            }
        }
    }
}
