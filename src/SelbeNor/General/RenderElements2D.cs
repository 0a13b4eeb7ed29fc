/*
 * Two value-type records each hold one 2D draw item: text with position, colour and font, or a
 * texture with position, rectangle, flip effect and blend settings.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelbeNor.General
{
    public struct RenderElements2DFonts
    {
        public string strText;
        public Vector2 vPosition;
        public Color cColor;
        public SpriteFont spriteFont;
    }

    public struct RenderElements2DTextures
    {
        public Texture2D texture;
        public Vector2 vPosition;
        public Rectangle rRect;
        public SpriteEffects sprEffect;
        public bool bBlendActive;
        public Color cBlendColor;
    }

}
