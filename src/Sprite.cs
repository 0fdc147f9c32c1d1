using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Dynamic2D
{
    /// <summary>
    /// A texture region, pivot and tint passed to SpriteBatch.Draw.
    /// </summary>
    public class Sprite
    {
        // reference to a loaded texture
        public Texture2D texture;

        // Rectangle to refer to the source
        public Rectangle sourceRect;

        // vector representing where the origin of the texture is located
        public Vector2 vOrigin = Vector2.Zero;

        // color to apply to the texture
        public Color color = Color.White;

        /// <summary>
        /// Shallow copy: the texture is shared, not duplicated.
        /// </summary>
        public Sprite( Sprite _copy )
        {
            texture = _copy.texture;
            sourceRect = _copy.sourceRect;
            vOrigin = _copy.vOrigin;
            color = _copy.color;
        }

        // constructor that sets default color
        public Sprite(Texture2D _texture)
            : this(_texture, _texture.Bounds, new Vector2(_texture.Width / 2, _texture.Height / 2))
        {
        }

        // constructor with custom color (this() is default)
        public Sprite(Texture2D _texture, Color _color)
            : this(_texture)
        {
            // Set after the chained constructor so it replaces the default white.
            this.color = _color;
        }

        // constructor with custom origin
        public Sprite(Texture2D _texture, Vector2 _vOrigin)
            : this(_texture, _texture.Bounds, _vOrigin)
        {
        }

        // constructor with custom origin and color
        public Sprite(Texture2D _texture, Vector2 _vOrigin, Color _color)
            : this(_texture, _vOrigin)
        {
            this.color = _color;
        }
        /// <summary>
        /// The origin is measured within the source rectangle, in pixels, and is also the rotation
        /// pivot.
        /// </summary>
        public Sprite(Texture2D _texture, Rectangle _sourceRect, Vector2 _vOrigin )
        {
            texture = _texture;
            sourceRect = _sourceRect;
            vOrigin = _vOrigin;
        }
        public Sprite(Texture2D _texture, Rectangle _sourceRect, Vector2 _vOrigin, Color _color )
            : this( _texture, _sourceRect, _vOrigin )
        {
            color = _color;
        }
    }
}
