/*
 * Numbers every sound the audio layer can play, from 1 to 60, so callers pick music, a voice line
 * or an effect by enum value. The values are explicit and contiguous with no gaps. No member uses
 * zero, so default(AudioFile) is 0 and matches no named sound.
 */
namespace SelbeNor.Audio
{
    public enum AudioFile
    {
        Shock = 1,
        Laser = 2,
        Teleport = 3,
        GammaSlam = 4,
        IngameMusik = 5,
        /// <summary>
        /// Null is an ordinary member with value 6, not the zero default.
        /// </summary>
        Null = 6,

        // Sprachausgabe
        Ingame_round1 = 7,
        chooseyourgladiator = 8,
        intro = 9,
        solo = 10,
        versus = 11,

        debuff_invertet = 12,
        debuff_slowdown = 13,
        debuff_energylost = 14,

        HitItem_wowhedidntseethatcoming = 15,
        HitItem_badabadabam = 16,
        HitItem_didyouseethat = 17,

        survival = 18,

        SelbeNor_Annahme = 19,
        Ingame_Finisher = 20,
        SelbeNor_Abschuss = 21,
        SelbeNor_PlayerChoose = 22,
        SelbeNor_Bande = 23,
        Ingame_getreadyfight = 24,
        SelbeNor_TeleportExit = 25,
        SelbeNor_Playerchange = 26,
        SelbeNor_HandicapDown = 27,
        SelbeNor_PerfAnnahme = 28,
        SelbeNor_Lifebarload = 29,
        SelbeNor_Energybarhalf = 30,
        SelbeNor_Energybarfull = 31,
        SelbeNor_NoItem = 32,
        SelbeNor_HandicapUp = 33,
        SelbeNor_PauseButton = 34,
        SelbeNor_MenuBack = 35,
        SelbeNor_MenuOK = 36,
        SelbeNor_Tanktreffer = 37,
        SelbeNor_TextfieldChange = 38,
        SelbeNor_BackgroundDoorclose = 39,
        SelbeNor_QteFalse = 40,
        SelbeNor_ButtonChange = 41,
        Punch = 42,
        SelbeNor_TrefferPowerbar = 43,
        /// <summary>
        /// Round announcements are split: round 1 is 7 but rounds 2 to 5 are 44 to 47, so
        /// Ingame_round1 + 1 gives chooseyourgladiator (8), not round 2.
        /// </summary>
        Ingame_round2 = 44,
        Ingame_round3 = 45,
        Ingame_round4 = 46,
        Ingame_round5 = 47,
        SelbeNor_Background = 48,
        SelbeNor_TankDown = 49,
        SelbeNor_Teleport = 50,
        SelbeNor_Shock = 51,
        SelbeNor_IntroSchlag = 52,
        SelbeNor_Laser = 53,
        SelbeNor_Beep = 54,
        SelbeNor_LaserTarget = 55,
        SelbeNor_Item = 56,

        alert = 57,

        // Special
        Ingame_player1wins = 58,
        Ingame_player2wins = 59,
        Ingame_player1yousuck = 60,
    }

}
