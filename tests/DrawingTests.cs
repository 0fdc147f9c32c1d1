/*
 * Checks camera-relative drawing: the camera position maps to the viewport centre and sprites are
 * drawn around their origin. Higher layer depths are drawn over lower ones, and a backdrop drawn
 * with DrawBackground fills the whole target behind them.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Dynamic2D.Tests
{
    public class DrawingTests
    {
        public class Backdrop : GameObject
        {
            public Backdrop(GameObjectBase _BaseObject) : base(_BaseObject) { }
            public override void Draw(GameTime gameTime) => game.DrawBackground(sprite, 0.0f, layerDepth);
        }

        [Fact]
        public void SpritesDrawRelativeToTheCameraInLayersOverTheBackground()
        {
            using (TestGame game = new TestGame())
            {
                // 4x4 sprites centred on their position; the viewport's centre is (32, 32).
                game.cameraPosition = new Vector2(100.0f, 100.0f);
                // World (92, 96) minus the camera (100, 100) plus the centre (32, 32) is (24, 28),
                // so lime covers x 22 to 25 and y 26 to 29. Red at (22, 28) covers x 20 to 23, and
                // lime at depth 0.6 wins the overlap at x 22 to 23.
                game.Add<Probe>(new Vector2(92.0f, 96.0f), 0.0f, Color.Lime, 0.6f);
                game.Add<Probe>(new Vector2(90.0f, 96.0f), 0.0f, Color.Red, 0.4f);
                Backdrop backdrop = game.Add<Backdrop>(Vector2.Zero, 0.0f, null, 0.0f);
                backdrop.sprite = new Sprite(game.white, Vector2.Zero, Color.Navy);

                game.RunOneFrame();

                Assert.Equal(Color.Red, game.Pixel(20, 27));
                Assert.Equal(Color.Red, game.Pixel(21, 27));
                Assert.Equal(Color.Lime, game.Pixel(22, 27));
                Assert.Equal(Color.Lime, game.Pixel(25, 29));
                Assert.Equal(Color.Navy, game.Pixel(19, 27));
                Assert.Equal(Color.Navy, game.Pixel(0, 0));
                Assert.Equal(Color.Navy, game.Pixel(TestGame.Size - 1, TestGame.Size - 1));
            }
        }
    }
}
