/*
 * A small playable demo: a gold ship turns at a steady rate and flies along its heading, over a
 * dark backdrop among eight spinning rocks tinted by their animation frames. The camera follows
 * the ship, and the ship fires a shot every 0.4 seconds. LoadContent builds every object from
 * GameObjectBase templates whose sprites share one blank white texture, each tinted differently.
 * UpdateGame steers the ship and spawns shots each frame. Shots expire after 1.5 seconds of game
 * time, and a rock hit by a shot logs the hit and removes both.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Dynamic2D.Example
{
    /// Stretched across the whole screen, behind everything else.
    public class Background : GameObject
    {
        public Background(GameObjectBase _BaseObject) : base(_BaseObject) { }
        /// <summary>
        /// Draws through DrawBackground instead of DrawObject, so its position plays no part; the
        /// drawing test shows such a backdrop filling the whole view even with the camera moved.
        /// </summary>
        public override void Draw(GameTime gameTime) { game.DrawBackground(sprite, 0.0f, layerDepth); }
    }

    /// A shot that flies for a while, then removes itself.
    public class Shot : Bullet
    {
        /// <summary>
        /// Counted down by game time each update; at 300 units a second a shot covers about 450
        /// units before it expires.
        /// </summary>
        public TimeSpan lifeLeft = TimeSpan.FromSeconds(1.5);
        public Shot(GameObjectBase _BaseObject) : base(_BaseObject) { }
        public override void Update(GameTime gameTime)
        {
            lifeLeft -= gameTime.ElapsedGameTime;
            // The game tests show that RemoveFromGame defers the actual removal to the end of the
            // frame, so base.Update below still runs for this frame.
            if (lifeLeft <= TimeSpan.Zero) RemoveFromGame();
            base.Update(gameTime);
        }

        // Stretched to a thin streak along its direction of flight.
        public override void Draw(GameTime gameTime) { game.DrawObject(sprite, position, rotation, new Vector2(0.125f, 0.5f), layerDepth); }
    }

    public class Rock : GameObject
    {
        /// <summary>
        /// Per-rock playback of the shared rock animation at its own speed; Update and Draw use it
        /// without a null check, so it must be set before the rock joins the game.
        /// </summary>
        public AnimationInstance animation;
        public Rock(GameObjectBase _BaseObject) : base(_BaseObject) { }
        public override void Update(GameTime gameTime)
        {
            animation.Update(gameTime.ElapsedGameTime);
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the animation's current frame rather than a sprite, since the rock template sets
        /// no sprite.
        /// </summary>
        public override void Draw(GameTime gameTime) { animation.Draw(game, position, rotation, scale, layerDepth); }

        public override void NotifyCollision(GameObject other)
        {
            // Only shots matter here; the ship has a collision radius too, but touching a rock
            // does nothing. Removing this rock inside its callback can skip the shot's own
            // callback for this pair, as the collision tests show.
            if (other is Shot)
            {
                Console.WriteLine("Rock at ({0}, {1}) hit by a shot", (int)position.X, (int)position.Y);
                RemoveFromGame();
                other.RemoveFromGame();
            }
        }
    }

    public class ExampleGame : Game
    {
        GameObjectBase shotBase;
        GameObject ship;
        /// <summary>
        /// Play time at which the next shot may fire; starting at zero lets the first shot leave on
        /// the first update.
        /// </summary>
        TimeSpan nextShot = TimeSpan.Zero;

        protected override void LoadContent()
        {
            // Placeholder art: one blank white texture, tinted per sprite.
            Texture2D blank = new Texture2D(GraphicsDevice, 32, 32);
            Color[] pixels = new Color[32 * 32];
            Array.Fill(pixels, Color.White);
            blank.SetData(pixels);
            Vector2 centre = new Vector2(16, 16);

            // Layer depths order drawing: 0.0 backdrop, 0.5 rocks, 0.6 shots, 0.7 ship, with
            // higher values drawn over lower ones.
            new GameObjectBase { GameObjectType = typeof(Background), sprite = new Sprite(blank, Vector2.Zero, Color.MidnightBlue), layerDepth = 0.0f }
                .ConstructInstance().AddToGame(this);

            // A radius of 16 is half the 32-pixel sprite, whose origin is its centre. A turn rate
            // of 1.0 radian a second makes a full circle take about 6.3 seconds.
            ship = new GameObjectBase { GameObjectType = typeof(GameObject), sprite = new Sprite(blank, centre, Color.Gold), layerDepth = 0.7f, collisionRadius = 16.0f }.ConstructInstance();
            ship.rotVelocity = 1.0f;
            ship.AddToGame(this);

            shotBase = new GameObjectBase { GameObjectType = typeof(Shot), sprite = new Sprite(blank, centre, Color.OrangeRed), layerDepth = 0.6f, collisionRadius = 4.0f };

            Animation rockAnimation = new Animation { fps = 4.0f, bRepeat = true, Sprites = new Sprite[] {
                new Sprite(blank, centre, Color.Gray), new Sprite(blank, centre, Color.DarkGray), new Sprite(blank, centre, Color.SlateGray) } };
            GameObjectBase rockBase = new GameObjectBase { GameObjectType = typeof(Rock), layerDepth = 0.5f, collisionRadius = 16.0f };
            for (int i = 0; i < 8; i++)
            {
                Rock rock = (Rock)rockBase.ConstructInstance();
                // The speed factor ranges over 0.5 to 1.5, so at 4 fps each rock shows 2 to 6
                // frames a second.
                rock.animation = new AnimationInstance(rockAnimation, 0.5f + (float)random.NextDouble());
                // Spreads the eight rocks evenly around the origin. For example, i = 2 gives a
                // quarter turn, whose direction is (1, 0), so that rock lands 150 to 299 units to
                // the right, since Next(150) returns 0 to 149.
                rock.position = Vector2FromAngle(i * MathHelper.TwoPi / 8) * (150 + random.Next(150));
                // Spin between -0.5 and 0.5 radians a second, in either direction.
                rock.rotVelocity = (float)random.NextDouble() - 0.5f;
                rock.AddToGame(this);
            }
        }

        protected override void UpdateGame(GameTime gameTime)
        {
            // Angle zero points up, so heading is (sin r, -cos r).
            Vector2 heading = Game.Vector2FromAngle(ship.rotation);
            ship.velocity = heading * 80.0f;
            if (PlayTime >= nextShot)
            {
                // Scheduled from the current play time, so at most one shot fires per update even
                // after a long frame.
                nextShot = PlayTime + TimeSpan.FromSeconds(0.4);
                Shot shot = (Shot)shotBase.ConstructInstance();
                shot.owner = ship;
                // Local (0, -20) is 20 units straight ahead, past the ship's radius of 16. At a
                // quarter turn it becomes an offset of (20, 0).
                shot.position = ship.TransformLocalToWorld(new Vector2(0.0f, -20.0f));
                shot.rotation = ship.rotation;
                // The shot's speed is absolute and does not add the ship's own 80 units a second.
                shot.velocity = heading * 300.0f;
                shot.AddToGame(this);
            }
            cameraPosition = ship.position;
        }

        public static void Main() { using (ExampleGame game = new ExampleGame()) game.Run(); }
    }
}
