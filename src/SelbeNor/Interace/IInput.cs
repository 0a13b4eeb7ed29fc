/*
 * Describes one controller's input for game code: AsignePlayerIndex binds it to an eController
 * slot, and Update receives GameTime. One bool per button, stick direction or trigger is exposed
 * with both getter and setter. Vibration is requested by slot with a strength and a duration.
 */
using BravoRio.Engine.Generals;
using Microsoft.Xna.Framework;

namespace SelbeNor.Interace
{
    public interface IInput
    {
        void AsignePlayerIndex(eController pI);

        bool BButtonAActivate { get; set; }
        bool BButtonBActivate { get; set; }
        bool BButtonStart { get; set; }
        bool BButtonXActivate { get; set; }
        bool BButtonYActivate { get; set; }
        bool BLeftThumbStickDown { get; set; }
        bool BLeftThumbStickLeft { get; set; }
        bool BLeftThumbStickRight { get; set; }
        bool BLeftThumbStickUp { get; set; }
        bool BRightDPat { get; set; }
        bool BRightThumbStickDown { get; set; }
        bool BRightThumbStickLeft { get; set; }
        bool BRightThumbStickRight { get; set; }
        bool BRightThumbStickUp { get; set; }
        bool BTriggerLeftActivate { get; set; }
        bool BTriggerRigthActivate { get; set; }
        

        void SetControllerVibration(eController playerIndex, float fStrength, float fDuration);
        void setInputBack();
        void Update(GameTime gameTime);
    }

}
