using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/**
 * This 2DRenderer Class provides functions to render 2D stuff, like Texts / Fonts, Logos, ... etc.
 * A simple Font Renderer is included 
 */
namespace SelbeNor.General
{
    /// <summary>
    /// Drawable overlay component that registers itself with the game. Queued textures and texts
    /// are not consumed by drawing; they are redrawn every frame until ClearTextureRenderer or
    /// ClearFontRenderer empties them.
    /// </summary>
    public class _2DRenderer : DrawableGameComponent
    {

        // SpriteBatch for the 2DRenderer calculations
        SpriteBatch spriteBatch;

        // Here stores all the Font Renderelements
        List<RenderElements2DFonts> FontRenderElements;

        // Here stores all the Texture Renderelements
        List<RenderElements2DTextures> TextureRenderElements;

        // this spritefont is currently used for the logo font
        SpriteFont spriteFont;

        // thread set up for the render function
        System.Threading.Thread t2DRenderer;

        // Color 
        Color Color; 


        /* free adjustable colors to draw */
        Color cBlendColor = new Color(1, 1, 1, 1);
        /// <summary>
        /// Default text color for AddFont calls that pass no color.
        /// </summary>
        Color cGreen = new Color(41, 148, 23);



        // the constructor
        public _2DRenderer(Game game) : base(game)
        {

       
            // initialize a new SpriteBatch
            spriteBatch = new SpriteBatch(game.GraphicsDevice);

            // Add it as a component to the assigned Game
            game.Components.Add(this);


            // Load the Logo Font for Title
            spriteFont = game.Content.Load<SpriteFont>("Fonts\\Arial"); 

            // Initialize the 2 lists
            FontRenderElements = new List<RenderElements2DFonts>();
            // Both queues start empty, so an early Draw only opens and closes the sprite batch.
            TextureRenderElements = new List<RenderElements2DTextures>();

            // Draw Order 1 (for top layer)
            DrawOrder = 1;

            // initialize thread
            t2DRenderer = new System.Threading.Thread(this.Render);
            // The thread is only named here; Draw calls Render directly on the game's draw thread.
            t2DRenderer.Name = "2DRenderer";

            Color = new Color(41,148,23, 255);
        }

        /// <summary>
        /// Base initialization is kept because the constructor already added this component to
        /// Game.Components.
        /// </summary>
        public override void Initialize()
        {

            base.Initialize();
        }

        /// <summary>
        /// Adds a texture to the Render Queue
        /// </summary>
        /// <param name="t2d">Texture</param>
        /// <param name="vPosition">Position x,y</param>
        public void AddTexture(Texture2D t2d, Vector2 vPosition)
        {
            // Vector2 entry. rRect keeps its default Rectangle.Empty, so Render draws it at its
            // position with its own size.
            RenderElements2DTextures renderElement = new RenderElements2DTextures();
            renderElement.texture = t2d;
            renderElement.vPosition = vPosition;
            this.TextureRenderElements.Add(renderElement);
           
        }



        /// <summary>
        /// Adds a texture to the Render Queue + adjustable blending
        /// </summary>
        /// <param name="t2d">Texture</param>
        /// <param name="vPosition">Position x,y</param>
        /// <param name="byBlendValue">Blending must be a value between 0 (full trans) and 255 (full opague)</param>
        public void AddTexture(Texture2D t2d, Vector2 vPosition, byte byBlendValue)
        {
            // Sets bBlendActive, which Render checks before any other field, so this entry always
            // takes the blended path.
            RenderElements2DTextures renderElement = new RenderElements2DTextures();
            renderElement.texture = t2d;
            renderElement.vPosition = vPosition;
            renderElement.bBlendActive = true;
            // One byte fills all four channels, which both darkens and fades the texture. For
            // example, 128 gives (128,128,128,128): about half brightness at about half opacity.
            renderElement.cBlendColor.A = byBlendValue;
            renderElement.cBlendColor.B = byBlendValue;
            renderElement.cBlendColor.G = byBlendValue;
            renderElement.cBlendColor.R = byBlendValue;
            TextureRenderElements.Add(renderElement);

        }


        /// <summary>
        /// Adds a texture to the Render Queue + adjustable Sprite Effects
        /// This function is primarly used for horizontal or vertical flips of textures
        /// </summary>
        /// <param name="t2d">Texture</param>
        /// <param name="vPosition">Position x,y</param>
        /// <param name="sprEffect">Actiual sprite effect (e.g. flip horizontal/vertical)</param>
        public void AddTexture(Texture2D t2d, Vector2 vPosition, SpriteEffects sprEffect)
        {
            // Used only when the effect is not None. With None this entry falls through to the
            // plain position draw.
            RenderElements2DTextures renderElement = new RenderElements2DTextures();
            renderElement.texture = t2d;
            renderElement.vPosition = vPosition;
            renderElement.sprEffect = sprEffect;
            renderElement.bBlendActive = false;
            TextureRenderElements.Add(renderElement);

        }


        /// <summary>
        /// Overloaded Function: Adds a texture to the Render Queue by using a Rectangle instead of a Vector2 for the Position
        /// This can be used especially for Menus, which need a buttonlike hittest
        /// </summary>
        /// <param name="t2d">Texture</param>
        /// <param name="rRect">Rectangle which defines the position on x/y and Size on Width/Height</param>
        public void AddTexture(Texture2D t2d, Rectangle rRect)
        {
            // The rectangle scales the texture to its Width and Height. A rectangle equal to
            // Rectangle.Empty is treated by Render as "no rectangle" and drawn at vPosition
            // instead.
            RenderElements2DTextures renderElement = new RenderElements2DTextures();
            renderElement.texture = t2d;
            renderElement.rRect = rRect;
            renderElement.bBlendActive = false;
            TextureRenderElements.Add(renderElement);

        }


        /// <summary>
        /// changes the draw order of the 2DRenderer Class
        /// </summary>
        /// <param name="iDrawOrder">0 = bottom, 1 = top</param>
        public void changeDrawOrder(int iDrawOrder)
        {
        }



        /// <summary>
        /// Clears the TextureRenderer Queue
        /// </summary>
        public void ClearTextureRenderer()
        {
            // Only textures are removed; queued texts stay until ClearFontRenderer is called.
            this.TextureRenderElements.Clear();
        }


        /// <summary>
        /// Adds a text to the Render Queue by standard color green
        /// </summary>
        /// <param name="strText">string, Text for textbox</param>
        /// <param name="vPosition">Vector2, Position of the Textbox</param>
        public void AddFont(string strText, Vector2 vPosition)
        {
            // Uses the Arial font loaded in the constructor and the green default color.
            RenderElements2DFonts fontRE = new RenderElements2DFonts();
            fontRE.strText = strText;
            fontRE.vPosition = vPosition;
            fontRE.cColor = cGreen;
            fontRE.spriteFont = spriteFont;
            FontRenderElements.Add(fontRE);

        }

        /// <summary>
        /// Adds a text to the Render Queue by adjusting the color
        /// </summary>
        /// <param name="strText">string, Text for textbox</param>
        /// <param name="vPosition">Vector2, Position of the Textbox</param>
        /// <param name="color">Colors.various, Adjustable color for the font</param>
        public void AddFont(string strText, Vector2 vPosition, Color color)
        {
            // Same font as the plain overload; only the color differs.
            RenderElements2DFonts fontRE = new RenderElements2DFonts();
            fontRE.strText = strText;
            fontRE.vPosition = vPosition;
            fontRE.cColor = color;
            fontRE.spriteFont = spriteFont;
            FontRenderElements.Add(fontRE);

        }


        /// <summary>
        /// Adds a text to the Render Queue by because of our custom logo font – which is different to the available standard font
        /// </summary>
        /// <param name="strText">string, Text for textbox</param>
        /// <param name="vPosition">Vector2, Position of the Textbox</param>
        /// <param name="color">Colors.various, Adjustable color for the font</param>
        /// <param name="Font">SpriteFont, Here we apply custom fonts to the textbox</param>
        public void AddFont(string strText, Vector2 vPosition, Color color, SpriteFont Font)
        {
            // The caller owns the passed font, which must stay loaded while the entry is queued.
            RenderElements2DFonts fontRE = new RenderElements2DFonts();
            fontRE.strText = strText;
            fontRE.vPosition = vPosition;
            fontRE.cColor = color;
            fontRE.spriteFont = Font;
            FontRenderElements.Add(fontRE);

        }


        // Update function of the 2DRenderer
        public override void Update(GameTime gameTime)
        {

            
            base.Update(gameTime);
        }



        // The render function, which renders the elements into the backbuffer.
        private void Render()
        {

            // Immediate sort draws in queue order, so later entries cover earlier ones. SaveState
            // restores the device state on End, so the 3D scene drawn afterwards keeps its render
            // states.
            this.spriteBatch.Begin(
                SpriteBlendMode.AlphaBlend,
                SpriteSortMode.Immediate,
                SaveStateMode.SaveState);

            // Textures are drawn first, so all queued text appears above every texture.
            for (int i = 0; i < this.TextureRenderElements.Count; i++)
            {
                // Branch priority: blend first, then sprite effect, then rectangle or position. An
                // entry never combines blending with its own effect or rectangle.
                if (TextureRenderElements[i].bBlendActive == true)
                {
                    // The destination keeps the texture's pixel size, and the position is
                    // truncated to whole pixels, for example 10.7 becomes 10.
                    spriteBatch.Draw(TextureRenderElements[i].texture, new Rectangle((int)TextureRenderElements[i].vPosition.X, (int)TextureRenderElements[i].vPosition.Y, TextureRenderElements[i].texture.Width, TextureRenderElements[i].texture.Height), null, TextureRenderElements[i].cBlendColor, 0, Vector2.Zero, SpriteEffects.None, 0);
                }
                else if (TextureRenderElements[i].sprEffect != SpriteEffects.None)
                {
                    spriteBatch.Draw(TextureRenderElements[i].texture, new Rectangle((int)TextureRenderElements[i].vPosition.X, (int)TextureRenderElements[i].vPosition.Y, TextureRenderElements[i].texture.Width, TextureRenderElements[i].texture.Height), null, Color.White, 0, Vector2.Zero, TextureRenderElements[i].sprEffect, 0);
                }
                else
                {
                    // Rectangle.Empty marks entries added without a rectangle.
                    if (TextureRenderElements[i].rRect == Rectangle.Empty)
                    {
                        spriteBatch.Draw(TextureRenderElements[i].texture, TextureRenderElements[i].vPosition, Color.White);
                    }
                    else
                        spriteBatch.Draw(TextureRenderElements[i].texture, TextureRenderElements[i].rRect, Color.White);

                }

            }

            // Each text entry carries its own font and color, so entries do not affect one
            // another.
            for (int i = 0; i < this.FontRenderElements.Count; i++)
            {
                spriteBatch.DrawString(FontRenderElements[i].spriteFont, FontRenderElements[i].strText, FontRenderElements[i].vPosition, FontRenderElements[i].cColor);
            }




            // End must pair with the Begin above on every path, or the next frame's Begin throws.
            spriteBatch.End();



        }



        /// <summary>
        /// DrawOrder 1 makes this component draw after components with a lower order, which places
        /// the overlay on top.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {

            // Rendering happens inside Draw, so the queues must only change from the game thread
            // between frames.
            this.Render();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Only texts are removed; queued textures stay.
        /// </summary>
        internal void ClearFontRenderer()
        {
            this.FontRenderElements.Clear();
        }
    }
}
