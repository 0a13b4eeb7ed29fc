using Microsoft.Xna.Framework;
using SkinnedModel;
using Microsoft.Xna.Framework.Graphics;
using SelbeNor.Entity;
using SelbeNor.General;

namespace SelbeNor.Interace
{
    /// <summary>
    /// Central access point that brings together settings, the 2D render queues, content, logic and
    /// shared data.
    /// </summary>
    public interface IGlobalVariable
    {
        /// <summary>
        /// Get-Method to the global variable set
        /// </summary>
        /// <returns>A object of GlobalVariable, with the complete implementation</returns>
        GlobalVariable GetGlobalVariable();

        #region ### Settings ###
        /// <summary>
        /// Takes the mode as a string, so any spelling not known to the implementation is not
        /// checked here.
        /// </summary>
        void loadDifficulty(string strMode);

        /// <summary>
        /// Settings is a struct, so getSettings returns a copy; changes need setSettings to take
        /// effect.
        /// </summary>
        Settings getSettings();
        void setSettings(Settings settings);
        #endregion

        #region ### Font-Renderer ###
        /// <summary>
        /// Add a font to the render list
        /// </summary>
        /// <param name="strText">: Text content, a font</param>
        /// <param name="vPosition">: Vector2 position on the screen</param>
        void AddFontToRenderer(string strText, Vector2 vPosition);
        /// <summary>
        /// Add a font to the render list with a defined color
        /// </summary>
        /// <param name="strText">: Text of the font</param>
        /// <param name="vPosition">: Vector2 position</param>
        /// <param name="color">: Color of the font</param>
        void AddFontToRenderer(string strText, Vector2 vPosition, Color color);
        /// <summary>
        /// Add a font to the render list with a defined SpriteFont
        /// </summary>
        /// <param name="strText">: Text content, a font</param>
        /// <param name="vPosition">: Vector2 position on the screen</param>
        /// <param name="color">: Color of the Font</param>
        /// <param name="spriteFont">: SpriteFont, if the content of the font want other font</param>
        void AddFontToRenderer(string strText, Vector2 vPosition, Color color, SpriteFont spriteFont);

        /// <summary>
        /// Clear the intern font renderlist
        /// </summary>
        void ClearFontRenderer();
        #endregion

        #region ### Texture-Renderer ###
        /// <summary>
        /// Unlike its overloads, AddTexture takes a byte blend value, so the range is 0 to 255.
        /// </summary>
        void AddTextureToRenderer(Texture2D t2d, Vector2 vPosition);
        void AddTexture(Texture2D t2d, Vector2 vPosition, byte byBlendValue);
        void AddTextureToRenderer(Texture2D t2d, Vector2 vPosition, SpriteEffects sprEffect);
        void AddTextureToRenderer(Texture2D t2d, Rectangle rRect);
        void ClearTextureRender();
        #endregion
        //################################################################################
        #region ### player skill ###
        void LoadPlayerSkill(int iPlayer1, int iPlayer2, int iHandicapPlayer1, int iHandicapPlayer2);
        #endregion

        /// <summary>
        /// Interface to ContentManager, public inside
        /// </summary>
        IContentManager GetContentManager();

        /// <summary>
        /// Changes the order in which the 2D renderer is drawn relative to other drawables.
        /// </summary>
        void changeDrawOrderOf2DRenderer(int iDrawOrder);

        #region ### RenderTarget ###
        /// <summary>
        /// Stores the render target that getRenderTarget hands back.
        /// </summary>
        void setRenderTarget(RenderTarget2D renderTarget);
        RenderTarget2D getRenderTarget();
        #endregion
        //#############################################################################
        #region #### RESPAWN ####
        /// <summary>
        /// DisplayPlayerHit
        /// </summary>
        void DisplayPlayerHit(Vector3 vBallPosition, bool bIs5Hit);
        #endregion
        //#############################################################################
        /// <summary>
        /// Get the logic
        /// </summary>
        Logic getLogic();
        /// <summary>
        /// Results come back through out parameters rather than as return values.
        /// </summary>
        void getItem(out Item CItem);
        void getGladiatorSkinningData(out SkinningData GladiatorSkinningData);
    }
}
