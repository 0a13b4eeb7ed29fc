/*
 * Exposes the game's loaded assets as read-only properties, so code fetches a Model or Texture2D
 * by a fixed name. Every member has only a getter, and nothing in the interface loads, swaps or
 * frees an asset. Members are listed in alphabetical order of their names. Most fall into families
 * that differ only in a prefix, a colour word or a 00/01 suffix.
 */
using Microsoft.Xna.Framework.Graphics;
using SelbeNor.Entity;

namespace SelbeNor.General
{
    public interface IContentManager
    {
        /// <summary>
        /// The one member typed as a game entity rather than a Model or Texture2D; GameArena comes
        /// from SelbeNor.Entity, which is why that namespace is imported.
        /// </summary>
        GameArena ARENA
        {
            get;
        }

        /// <summary>
        /// Model
        /// </summary>
        Model BALL
        {
            get;
        }

        Model CANYON
        {
            get;
        }

        Model CHOOSEPLAYERSCREENHOVERPLANE
        {
            get;
        }

        /// <summary>
        /// COLORED
        /// </summary>
        Texture2D COLBLUEGLADIATOR
        {
            get;
        }

        /// <summary>
        /// COLORED
        /// </summary>
        Texture2D COLGREENGLADIATOR
        {
            get;
        }

        /// <summary>
        /// Helmets have their own texture per colour beside the body texture, so each of the COL,
        /// NOR and SPEC families holds eight members: blue, green, red and yellow, each as body and
        /// helm.
        /// </summary>
        Texture2D COLHELMBLUEGLADIATOR
        {
            get;
        }

        Texture2D COLHELMGREENGLADIATOR
        {
            get;
        }

        Texture2D COLHELMREDGLADIATOR
        {
            get;
        }

        Texture2D COLHELMYELLOWGLADIATOR
        {
            get;
        }

        Texture2D COLREDGLADIATOR
        {
            get;
        }

        Texture2D COLYELLOWGLADIATOR
        {
            get;
        }

        /// <summary>
        /// Gladiator
        /// </summary>
        Model GLADIATOR
        {
            get;
        }

        /// <summary>
        /// Health bars, power bars and every tank part come as 00 and 01 pairs; the tank doc
        /// comments tie 00 to Player1 and 01 to Player2.
        /// </summary>
        Model HEALTHBAR00
        {
            get;
        }

        Model HEALTHBAR01
        {
            get;
        }

        /// <summary>
        /// Lane
        /// </summary>
        Model LANE
        {
            get;
        }

        Model LANEGITTER
        {
            get;
        }

        Model LASERTARGET
        {
            get;
        }
        /// <summary>
        /// Normal
        /// </summary>
        Texture2D NORBLUEGLADIATOR
        {
            get;
        }

        Texture2D NORGREENGLADIATOR
        {
            get;
        }

        Texture2D NORHELMBLUEGLADIATOR
        {
            get;
        }

        Texture2D NORHELMGREENGLADIATOR
        {
            get;
        }

        Texture2D NORHELMREDGLADIATOR
        {
            get;
        }

        Texture2D NORHELMYELLOWGLADIATOR
        {
            get;
        }

        Texture2D NORREDGLADIATOR
        {
            get;
        }

        Texture2D NORYELLOWGLADIATOR
        {
            get;
        }

        Model PIPES
        {
            get;
        }

        /// <summary>
        /// Power1
        /// </summary>
        Model POWERBAR00
        {
            get;
        }
        /// <summary>
        /// Power2
        /// </summary>
        Model POWERBAR01
        {
            get;
        }
        Model RIVER
        {
            get;
        }
        /// <summary>
        /// 2DTEXTURE SMALLBAR
        /// </summary>
        Texture2D SMALLBAR2
        {
            get;
        }

        /// <summary>
        /// Numbered small bars run from 2 to 4 only; T2DSMALLBAR, further down, is a separate
        /// unnumbered member rather than a bar 1.
        /// </summary>
        Texture2D SMALLBAR3
        {
            get;
        }

        Texture2D SMALLBAR4
        {
            get;
        }

        /// <summary>
        /// SPEC is the third colour family; its members use the same colour and HELM naming as COL
        /// and NOR, so a colour word picks the matching asset across all three.
        /// </summary>
        Texture2D SPECBLUEGLADIATOR
        {
            get;
        }

        Texture2D SPECGREENGLADIATOR
        {
            get;
        }

        Texture2D SPECHELMBLUEGLADIATOR
        {
            get;
        }

        Texture2D SPECHELMGREENGLADIATOR
        {
            get;
        }

        Texture2D SPECHELMREDGLADIATOR
        {
            get;
        }

        Texture2D SPECHELMYELLOWGLADIATOR
        {
            get;
        }

        Texture2D SPECREDGLADIATOR
        {
            get;
        }

        Texture2D SPECYELLOWGLADIATOR
        {
            get;
        }

        Texture2D T2DABUTTON
        {
            get;
        }

        Texture2D T2DBACKGROUND
        {
            get;
        }

        Texture2D T2DBBUTTON
        {
            get;
        }

        Texture2D T2DBIGFRAME
        {
            get;
        }

        /// <summary>
        /// Four names (DIKO, GOOZE, ISI, NIHIL) each have a plain texture followed by a SYMBOL
        /// variant, eight members in all.
        /// </summary>
        Texture2D T2DDIKO
        {
            get;
        }

        /// <summary>
        /// Texture2D of Diko symbol Texture
        /// </summary>
        Texture2D T2DDIKOSYMBOL
        {
            get;
        }

        /// <summary>
        /// Texture2D of 'Goose'
        /// </summary>
        Texture2D T2DGOOZE
        {
            get;
        }

        /// <summary>
        /// Texture2D of 'Goose' Symbol
        /// </summary>
        Texture2D T2DGOOZESYMBOL
        {
            get;
        }

        /// <summary>
        /// Names sort as text, so T2DHANDICAP75 comes after 100 and 150 here; the order says
        /// nothing about handicap size.
        /// </summary>
        Texture2D T2DHANDICAP100
        {
            get;
        }

        Texture2D T2DHANDICAP150
        {
            get;
        }

        Texture2D T2DHANDICAP75
        {
            get;
        }

        Texture2D T2DHANDICAPLEFT
        {
            get;
        }

        Texture2D T2DHANDICAPRIGHT
        {
            get;
        }

        Texture2D T2DINTERLACE
        {
            get;
        }

        Texture2D T2DISI
        {
            get;
        }

        /// <summary>
        /// Texture2D of ISI symbol
        /// </summary>
        Texture2D T2DISISYMBOL
        {
            get;
        }

        Texture2D T2DNIHIL
        {
            get;
        }

        /// <summary>
        /// Texture2D of Nihil symbol
        /// </summary>
        Texture2D T2DNIHILSYMBOL
        {
            get;
        }

        /// <summary>
        /// PLAYER1 and PLAYER2 use 1/2 numbering rather than the 00/01 suffix used by bars and
        /// tanks.
        /// </summary>
        Texture2D T2DPLAYER1
        {
            get;
        }

        Texture2D T2DPLAYER2
        {
            get;
        }

        Texture2D T2DSMALLBAR
        {
            get;
        }

        Texture2D T2DSMALLFRAME
        {
            get;
        }

        /// <summary>
        /// Tank model of Player1
        /// </summary>
        Model TANK00
        {
            get;
        }

        /// <summary>
        /// Tank model of Player2
        /// </summary>
        Model TANK01
        {
            get;
        }

        /// <summary>
        /// Tank Cryticarl model of Player1
        /// </summary>
        Model TANKCRIT00
        {
            get;
        }

        /// <summary>
        /// Tank Critical model of Player2
        /// </summary>
        Model TANKCRIT01
        {
            get;
        }

        /// <summary>
        /// Tank glass model of Player1
        /// </summary>
        Model TANKGLASS00
        {
            get;
        }

        /// <summary>
        /// Tank glass model of Player2
        /// </summary>
        Model TANKGLASS01
        {
            get;
        }

        /// <summary>
        /// Tank fluid model of Player1
        /// </summary>
        Model TANKLIQUIDE00
        {
            get;
        }

        /// <summary>
        /// Tank fluid model of Player2
        /// </summary>
        Model TANKLIQUIDE01
        {
            get;
        }

        /// <summary>
        /// WALL sits last because of the name order; a new member keeps that order only if it is
        /// placed by name.
        /// </summary>
        Model WALL
        {
            get;
        }
    }

}
