/*
 * Holds the game's shared tuning values and runtime state in one mutable object, which
 * IGlobalVariableService loads from XML files and hands out. XmlSerializer fills each public field
 * and public read/write property from a matching element. Any element a file lacks keeps the
 * initializer shown here. Several working values are later copied into Orig or Origin partner
 * fields, and some runtime fields are carried over by hand when the service replaces the whole
 * instance.
 */
using Microsoft.Xna.Framework;

namespace SelbeNor.Interace
{
    public class GlobalVariable
    {
        /// <summary>
        /// These are private, so XmlSerializer does not read them and the XML files cannot set
        /// them.
        /// </summary>
        private float fWallBound = 150f;
        private float fTankBound = 178f;
        public float fPlayerSpeed = 6f;
        public float fPlayer1Speed = 6f;
        public float fPlayer2Speed = 6f;
        /// <summary>
        /// LoadPlayerSkill fills this with the final per-player speed after adding the character
        /// value: a base of 6 plus a character value of 2 gives 8 in both fPlayer1Speed and this
        /// field.
        /// </summary>
        public float fPlayer1SpeedOrigin;
        public float fPlayer2SpeedOrigin;
        public float fPlayer1TimedSpeed = 6f;
        public float fPlayer2TimedSpeed = 6f;
        public float fTimedCounter;
        public short sCritcalSection = 2;
        public float fCriticalPercentPlayer1;
        public float fCriticalPercentPlayer2;
        public int iBoundigBoxLeftX = 27;
        public int iBoundigBoxLeftZ;
        public int iBoundigBoxRightX = 25;
        public int iBoundigBoxRightZ;
        public int iBoundigBoxRightY = 25;
        public short sHandicapPlayer1;
        public short sHandicapPlayer2;
        public short sHealtBar = 20;
        /// <summary>
        /// LoadPlayerSkill recomputes the per-player health from sHealtBar, the character file and
        /// the handicap, and then copies the result into the Orig fields.
        /// </summary>
        public short sHealtBarPlayer1 = 20;
        public short sHealthBarPlayer1Orig = 20;
        public short sHealtBarPlayer2 = 20;
        public short sHealthBarPlayer2Orig = 20;
        public float fAIKickOffLatency = 1f;
        public float fAIMiddlePointInacccuracy;
        public short sPlayer1;
        public short sPlayer2;
        public short sMaxEnergyBar = 6;
        public float sPerfectHitEraseTimer = 0.5f;
        public float fPerfectHitTimer = 0.25f;
        public float fAIPerfectHitPercent = 80f;
        public float fPerfectHitLatency = 2f;
        public bool bShowBoundingBox = true;
        public float fAIInaccuracy = 50f;
        public float fAIStartGameLatency = 2f;
        public float fAIMiddlePointLatency = 2f;
        public float fAIFinisherFailPercent = 20f;
        public float fAIFinisherFailPercentSecond = 5f;
        public float fAIFinisherTimer = 0.4f;
        public float fAIFinisherSameButtonTimer = 0.2f;
        public float fAISoftFinisherFailPercent = 20f;
        public float fAISoftFinisherFailPercentSecond = 5f;
        public float fAISoftFinisherTimer = 0.4f;
        public float fAISoftFinisherSameButtonTimer = 0.2f;
        public float iTriggerCount = 40f;
        public float fBallSpeed = 7f;
        public float fBallSpeedOriginal = 7f;
        public float fTimedBallSpeed = 7f;
        public short sBallDamage = 1;
        /// <summary>
        /// LoadPlayerSkill sets these to the base sBallDamage plus the character file's value, or
        /// to the base alone for an unknown character index.
        /// </summary>
        public short sBallDamagePlayer1 = 1;
        public short sBallDamagePlayer2 = 1;
        public float fAILatencyTimer = 0.3f;
        public float fLaserTargetSpeed = 14f;
        public float fLaserTargetSpeedOrigin;
        public short sLaserTargetActiveTarget = 2000;
        public float fAILaserLatencyTimer = 1.3f;
        public float fAILaserTargetDiff = 200f;
        public float fLaserSpeed = 1f;
        public float fShockSpeed = 14f;
        public float fShockSpeedOrigin;
        public float fShockWinkel = 70f;
        public float fAIBoundary = 50f;
        public float fShockDebuffTime = 2f;
        public float fTeleportDebuffTimer = 2f;
        public float fPlayerReduceSpeed = 150f;
        public int iRoundCounter = 3;
        public int iConterVoiceCounter = 6;
        public int iHitVoiceCounter = 3;
        public int iCritVoiceCounter = 1;

        /// <summary>
        /// Item Verteilung
        /// </summary>
        public short sItem;
        public float fItemSpawnTimer;
        public float fLifetimeItem;

        /// <summary>
        /// The service constructor overwrites these with the device viewport after loading, so any
        /// values in the XML file are replaced at that point.
        /// </summary>
        public int iViewportWidth;
        public int iViewportHeight;

        // Bool
        public bool bRumbelActivated = true;
        public bool bModeratorActivated = true;
        /// <summary>
        /// DisplayPlayerHit writes this together with bDisplayHit and bIs5Hit.
        /// </summary>
        public Vector3 vBallPosition;
        private bool bGamePause;
        /// <summary>
        /// Public read/write properties like this one are serialized by XmlSerializer the same way
        /// as public fields.
        /// </summary>
        public bool GAMEPAUSE
        {
            get 
            {
                return bGamePause;
            }

            set 
            {
                bGamePause = value;
            }
        }
        public short sPlayer1Char;
        public short sPlayer2Char;
        public short sGameMode;
        public short sTrialModeCounter;
        public bool bSplatter;
        public bool bDisplayHit;
        public bool bIs5Hit;
        public bool bPlayer1IsCritical;
        public bool bPlayer2IsCritical;
        public bool bPlayer1WasInTheCritical;
        public bool bPlayer2WasInTheCritical;
        public bool bSetCritLightCounter0Back;
        public bool bSetCritLightCounter1Back;
        public bool bPlayerHitForCamShake;
        public float fShockParticelRotationAngle;
        public float iGlobalRoundCounter;
        /// <summary>
        /// Both reload methods of the service copy these four counters across, so they keep their
        /// values when the instance is replaced.
        /// </summary>
        public int iRoundCounterPlayer1Number0;
        public int iRoundCounterPlayer1Number1;
        public int iRoundCounterPlayer2Number0;
        public int iRoundCounterPlayer2Number1;
        public bool bMainMenuStart;

        Microsoft.Xna.Framework.PlayerIndex pIMasterPlayer;
        Microsoft.Xna.Framework.PlayerIndex piSecondaryPlayer;
        /// <summary>
        /// Both reload methods copy the controller assignments across instead of taking them from
        /// the XML file.
        /// </summary>
        public Microsoft.Xna.Framework.PlayerIndex MASTERPLAYER
        {
            get
            {
                return pIMasterPlayer;
            }
            set
            {
                pIMasterPlayer = value;
            }
        }
        public Microsoft.Xna.Framework.PlayerIndex SECONDARYPLAYER
        {
            get
            {
                return piSecondaryPlayer;
            }
            set
            {
                piSecondaryPlayer = value;
            }
        }
        public bool bGameExitInTrialMode;
        public bool bIsGameTrialMode;

        private bool bSetTheSecondaryController;

        /// <summary>
        /// Both reload methods carry this over, together with IsResolution640x576 and
        /// bRumbelActivated.
        /// </summary>
        public bool SETSECONDARYCONTROLLE
        {
            get
            {
                return bSetTheSecondaryController;
            }
            set
            {
                bSetTheSecondaryController = value;
            }
        }
        public bool IsResolution640x576;

        public bool bPlayer1Wins = true;


    }
}
