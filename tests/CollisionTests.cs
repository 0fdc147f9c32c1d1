/*
 * Exercises the pairwise collision pass run during a frame. Circles touch when the distance
 * between centres is at most the sum of their radii, and a zero radius never collides.
 * CanCollideWith on either object cancels both notifications, and a Bullet ignores its owner. An
 * object that removes itself in its own callback stops its partner's callback for that pair and
 * any later pairs, while other pairs still meet.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace Dynamic2D.Tests
{
    public class CollisionTests
    {
        public class Picky : Probe
        {
            public GameObject avoid;
            public Picky(GameObjectBase _BaseObject) : base(_BaseObject) { }
            /// <summary>
            /// Returning false for one chosen object is enough to keep the Picky from hearing about
            /// that pair, whichever object was added first.
            /// </summary>
            public override bool CanCollideWith(GameObject other) => other != avoid;
        }

        public class Fragile : Probe
        {
            public Fragile(GameObjectBase _BaseObject) : base(_BaseObject) { }
            public override void NotifyCollision(GameObject other)
            {
                // Records the hit before removing itself, so the pair that caused the removal
                // still shows up in hits.
                base.NotifyCollision(other);
                RemoveFromGame();
            }
        }

        public class Shot : Bullet
        {
            public List<GameObject> hits = new List<GameObject>();
            public Shot(GameObjectBase _BaseObject) : base(_BaseObject) { }
            public override void NotifyCollision(GameObject other) => hits.Add(other);
        }

        [Fact]
        public void TouchingCirclesCollideAndApartOrZeroRadiusOnesDoNot()
        {
            using (TestGame game = new TestGame())
            {
                // Centres 7 apart with radii 3 and 4 give an exact touch; the second pair is 7.01
                // apart and misses.
                Probe touching1 = game.Add<Probe>(new Vector2(0.0f, 0.0f), 3.0f);
                Probe touching2 = game.Add<Probe>(new Vector2(7.0f, 0.0f), 4.0f);
                Probe apart1 = game.Add<Probe>(new Vector2(1000.0f, 0.0f), 3.0f);
                game.Add<Probe>(new Vector2(1007.01f, 0.0f), 4.0f);
                // Zero radius at the very centre of a radius-5 circle still gets no hit.
                Probe zero = game.Add<Probe>(new Vector2(2000.0f, 0.0f), 0.0f);
                game.Add<Probe>(new Vector2(2000.0f, 0.0f), 5.0f);

                game.RunOneFrame();

                Assert.Contains(touching2, touching1.hits);
                Assert.Empty(apart1.hits);
                Assert.Empty(zero.hits);
            }
        }

        [Fact]
        public void EitherSideCanVetoAndABulletPassesThroughItsOwner()
        {
            using (TestGame game = new TestGame())
            {
                // The Picky is added before its partner here and after it at 1000, so both call
                // orders are covered.
                Picky vetoesFirst = game.Add<Picky>(new Vector2(0.0f, 0.0f), 5.0f);
                Probe other1 = game.Add<Probe>(new Vector2(0.0f, 0.0f), 5.0f);
                vetoesFirst.avoid = other1;
                Probe other2 = game.Add<Probe>(new Vector2(1000.0f, 0.0f), 5.0f);
                Picky vetoesSecond = game.Add<Picky>(new Vector2(1000.0f, 0.0f), 5.0f);
                vetoesSecond.avoid = other2;
                // Owner, shot and target share one spot, so only the owner rule can keep the owner
                // out of the shot's hits.
                Probe owner = game.Add<Probe>(new Vector2(2000.0f, 0.0f), 5.0f);
                Shot shot = game.Add<Shot>(new Vector2(2000.0f, 0.0f), 5.0f);
                shot.owner = owner;
                Probe target = game.Add<Probe>(new Vector2(2000.0f, 0.0f), 5.0f);

                game.RunOneFrame();

                Assert.Empty(vetoesFirst.hits);
                Assert.Empty(vetoesSecond.hits);
                Assert.DoesNotContain(owner, shot.hits);
                Assert.Contains(target, shot.hits);
            }
        }

        [Fact]
        public void RemovalInTheFirstCallbackSkipsTheSecondAndTheRestOfThePairs()
        {
            using (TestGame game = new TestGame())
            {
                // Added first, so its pair with first comes first and it is notified before its
                // partner.
                Fragile fragile = game.Add<Fragile>(Vector2.Zero, 5.0f);
                Probe first = game.Add<Probe>(Vector2.Zero, 5.0f);
                Probe later = game.Add<Probe>(Vector2.Zero, 5.0f);

                game.RunOneFrame();

                Assert.Equal(new GameObject[] { first }, fragile.hits);
                Assert.DoesNotContain(fragile, first.hits);
                Assert.DoesNotContain(fragile, later.hits);
                Assert.Contains(later, first.hits);
                Assert.DoesNotContain(fragile, game.GameObjects);
            }
        }
    }
}
