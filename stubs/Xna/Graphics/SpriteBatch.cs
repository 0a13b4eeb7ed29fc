// Stand-in for XNA 3.1 (Microsoft.Xna.Framework.Graphics): SpriteBatch. Every Draw and DrawString
// is recorded on the stand-in's screen (Screen.DrewTexture / Screen.DrewText) with its destination
// as given; the batch's transform matrix is not applied.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteBatch
    {
        RenderState saved;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
        }

        public GraphicsDevice GraphicsDevice { get; private set; }

        /// <summary>The batch holds nothing on the stand-in's device, so there is nothing to release.</summary>
        public void Dispose()
        {
        }

        public void Begin()
        {
            Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None);
        }

        public void Begin(SpriteBlendMode blendMode)
        {
            Begin(blendMode, SpriteSortMode.Deferred, SaveStateMode.None);
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            Begin(blendMode, sortMode, stateMode, Matrix.Identity);
        }

        /// <summary>Sets the device state sprites draw with; SaveState keeps the old state for End to put back.</summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix)
        {
            // Unlike XNA, this stub sets the state again when Begin is called twice without End,
            // where XNA throws; sortMode and transformMatrix are ignored, so draws reach the
            // screen in call order.
            RenderState state = GraphicsDevice.RenderState;
            saved = stateMode == SaveStateMode.SaveState ? state.Save() : null;
            state.AlphaBlendEnable = blendMode == SpriteBlendMode.AlphaBlend;
            if (blendMode == SpriteBlendMode.AlphaBlend)
            {
                state.AlphaBlendOperation = BlendFunction.Add;
                state.SourceBlend = Blend.SourceAlpha;
                state.DestinationBlend = Blend.InverseSourceAlpha;
            }
            state.AlphaTestEnable = false;
            state.DepthBufferEnable = false;
        }

        public void End()
        {
            // An End with no Begin does nothing here, where XNA throws.
            if (saved != null)
            {
                GraphicsDevice.RenderState = saved;
                saved = null;
            }
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            Draw(texture, destinationRectangle, null, color, 0f, Vector2.Zero, SpriteEffects.None, 0f);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            // There is no Begin check, which XNA makes; the source, rotation, origin and effects
            // are dropped here.
            Screen.DrewTexture(Name(texture), destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height);
        }

        /// <summary>The destination is the position and the source size (the whole texture) times scale.</summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            string name = Name(texture);
            int width = sourceRectangle.HasValue ? sourceRectangle.Value.Width : texture.Width;
            int height = sourceRectangle.HasValue ? sourceRectangle.Value.Height : texture.Height;
            Screen.DrewTexture(name, position.X, position.Y, (int)Math.Round(width * scale), (int)Math.Round(height * scale));
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            if (spriteFont == null)
            {
                throw new ArgumentNullException("spriteFont");
            }
            Screen.DrewText(text, position.X, position.Y);
        }

        static string Name(Texture2D texture)
        {
            if (texture == null)
            {
                throw new ArgumentNullException("texture");
            }
            return texture.Name;
        }
    }
}
