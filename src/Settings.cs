/*
 * Serializable record of round count, two toggles, three audio levels and brightness.
 */
using System;
using SelbeNor.Interace;

[Serializable()]
public struct Settings
{
    public int iRoundCount;
    public bool bModeratorOff;
    public bool bRumbel;
    public int iMusik;
    public int iSfx;
    public int iVoice;
    public float fBrightess;
}
