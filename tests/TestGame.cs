using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

// MonoGame allows one Game at a time in a process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dynamic2D.Tests
{
    /// A game driven frame by frame with RunOneFrame, drawing into a small render target that
    /// each frame reads back.
    public class TestGame : Game
    {
        public const int Size = 64;
        public RenderTarget2D target;
        public Color[] pixels = new Color[Size * Size];
        public Texture2D white;

        public TestGame()
        {
            RunOneFrame();  // Initialize and LoadContent run on the first frame.
        }

        protected override void LoadContent()
        {
            target = new RenderTarget2D(GraphicsDevice, Size, Size);
            white = new Texture2D(GraphicsDevice, 4, 4);
            Color[] data = new Color[16];
            System.Array.Fill(data, Color.White);
            white.SetData(data);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.SetRenderTarget(target);
            base.Draw(gameTime);
            GraphicsDevice.SetRenderTarget(null);
            target.GetData(pixels);
        }

        public Color Pixel(int x, int y) => pixels[y * Size + x];

        /// Makes an object of the given type through a GameObjectBase and adds it.
        public T Add<T>(Vector2 position, float collisionRadius = 0.0f, Color? color = null, float layerDepth = 0.5f) where T : GameObject
        {
            GameObjectBase template = new GameObjectBase
            {
                GameObjectType = typeof(T),
                sprite = new Sprite(white, color ?? Color.White),
                layerDepth = layerDepth,
                collisionRadius = collisionRadius,
            };
            T instance = (T)template.ConstructInstance();
            instance.position = position;
            instance.AddToGame(this);
            return instance;
        }
    }

    /// Records what it collided with and whether it was cleaned up after removal.
    public class Probe : GameObject
    {
        public List<GameObject> hits = new List<GameObject>();
        public bool removed;

        public Probe(GameObjectBase _BaseObject) : base(_BaseObject) { }

        public override void NotifyCollision(GameObject other) => hits.Add(other);

        public override void PostRemoveFromGame()
        {
            removed = true;
            base.PostRemoveFromGame();
        }
    }
}
