/*
 * Defines fixed enemy formations as subclasses of EnemyArmada. Each constructor forwards every
 * argument unchanged to the base constructor, then passes its layout to processArmadaString one
 * string per call. The base constructor therefore runs before any string is handled, and the
 * strings arrive in the order listed. The classes differ only in these strings. Rows are 18 or 19
 * characters long, spaces leave gaps, and the letters used are p, P, d, s, z and h.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Design;
using BelvoMex;

namespace DalneLor
{
    /// <summary>
    /// Five 19-character rows split into three five-column blocks by two-space gaps. Every row
    /// reads the same reversed, and only the middle row mixes z, p and s.
    /// </summary>
    public class Armada_3Martinis : EnemyArmada
    {
        /// <summary>
        /// Every class in this file repeats this exact parameter list and passes it through to
        /// EnemyArmada without change.
        /// </summary>
        public Armada_3Martinis(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn,tipNum)
        {

            processArmadaString("ppppp  ppppp  ppppp");
            processArmadaString(" ppp    ppp    ppp ");
            processArmadaString("z p s  s p s  s p z");
            processArmadaString("  p      p      p  ");
            processArmadaString("ppppp  ppppp  ppppp");
        }
    }


    /// <summary>
    /// Four 19-character rows in which P and p form one band. It starts at the top-left, dips to
    /// the bottom row at columns 4-7, climbs to the second row at 11-15 and drops to the
    /// bottom-right. Two single z stand apart from it.
    /// </summary>
    public class Armada_Wave : EnemyArmada
    {
        public Armada_Wave(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("Pp   z      pppp   ");
            processArmadaString(" Ppp    pppPPPPPpp ");
            processArmadaString("  PPppppPPP     Ppp");
            processArmadaString("    PPPP     z   PP");
        }
    }


    /// <summary>
    /// Five mirror-symmetric 19-character rows with lower-case p blocks at both edges and a diamond
    /// of P around the centre column. The middle row holds five d, at columns 0, 4, 9, 14 and 18.
    /// </summary>
    public class Armada_2MartinisDroppers : EnemyArmada
    {
        public Armada_2MartinisDroppers(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("ppppp    P    ppppp");
            processArmadaString(" ppp    P P    ppp ");
            processArmadaString("d P d  P d P  d P d");
            processArmadaString("  P     P P     P  ");
            processArmadaString("PPPPP    P    PPPPP");
        }
    }


    /// <summary>
    /// Four 19-character rows in three five-wide blocks, with P replacing p from the bottom up. The
    /// rows hold 0, 4, 10 and 15 P, so the bottom row is all P.
    /// </summary>
    public class Armada_ArmoredFortress : EnemyArmada
    {
        public Armada_ArmoredFortress(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("ppppp  ppppp  ppppp");
            processArmadaString("Ppppp  PpppP  ppppP");
            processArmadaString("PPPpp  PPpPP  ppPPP");
            processArmadaString("PPPPP  PPPPP  PPPPP");
        }
    }


    /// <summary>
    /// Rows alternate between 19 and 18 characters, so the second and fourth rows end one column
    /// short. Only the 19-character rows read the same reversed.
    /// </summary>
    public class Armada_OuterPatroller : EnemyArmada
    {
        public Armada_OuterPatroller(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("  ppp p     p ppp  ");
            processArmadaString(" p p ppp   ppp p p");
            processArmadaString("ppp p p     p p ppp");
            processArmadaString(" p ppp   p   ppp p");
        }
    }


    /// <summary>
    /// A checkerboard of 38 p. The 19-character rows hold 10 p at even columns, and the
    /// 18-character rows hold 9 p at odd columns.
    /// </summary>
    public class Armada_Patrollers : EnemyArmada
    {
        public Armada_Patrollers(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("p p p p p p p p p p");
            processArmadaString(" p p p p p p p p p");
            processArmadaString("p p p p p p p p p p");
            processArmadaString(" p p p p p p p p p");
        }
    }

    /// <summary>
    /// Same first three rows as Armada_Patrollers, but the fourth row is 19 P with no gaps.
    /// </summary>
    public class Armada_PatrollersArmorRow : EnemyArmada
    {
        public Armada_PatrollersArmorRow(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("p p p p p p p p p p");
            processArmadaString(" p p p p p p p p p");
            processArmadaString("p p p p p p p p p p");
            processArmadaString("PPPPPPPPPPPPPPPPPPP");
        }
    }

    /// <summary>
    /// Rows of 18, 18, 19 and 19 characters. Only the third row has d: four of them, at columns 3,
    /// 7, 11 and 15, each flanked by p.
    /// </summary>
    public class Armada_PatrollersDroppers : EnemyArmada
    {
        public Armada_PatrollersDroppers(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString(" pp p p ppp p p pp");
            processArmadaString(" pp  p  ppp  p  pp");
            processArmadaString("p pdp pdp pdp pdp p");
            processArmadaString("pp pp   pp   pp  pp");
        }
    }

    /// <summary>
    /// Rows alternate between 19 and 18 characters, with p gathered in the middle columns. The
    /// third row puts four z at columns 3, 7, 11 and 15, each flanked by p.
    /// </summary>
    public class Armada_PatrollersZigzagCenter : EnemyArmada
    {
        public Armada_PatrollersZigzagCenter(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("    p ppp ppp p    ");
            processArmadaString("   ppp p p p ppp  ");
            processArmadaString("  pzp pzp pzp pzp  ");
            processArmadaString("   p ppp p ppp p  ");
        }
    }

    /// <summary>
    /// Armada_Patrollers with its third row changed to place z at columns 3, 7, 11 and 15, the same
    /// columns as in Armada_PatrollersZigzagCenter.
    /// </summary>
    public class Armada_PatrollersZigzags : EnemyArmada
    {
        public Armada_PatrollersZigzags(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("p p p p p p p p p p");
            processArmadaString(" p p p p p p p p p");
            processArmadaString("p pzp pzp pzp pzp p");
            processArmadaString(" p p p p p p p p p");
        }
    }

    /// <summary>
    /// 17 p over four 19-character rows (6, 3, 3 and 5 per row). At least four blank columns stay
    /// on each side.
    /// </summary>
    public class Armada_SparseInCenter : EnemyArmada
    {
        public Armada_SparseInCenter(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("    p p p p p p    ");
            processArmadaString("     p   p   p     ");
            processArmadaString("      p  p  p      ");
            processArmadaString("     p p p p p     ");
        }
    }

    /// <summary>
    /// Three hollow p squares, each 5 wide and 4 tall, separated by two-space gaps. The third row
    /// puts s, z and s inside the left, centre and right squares.
    /// </summary>
    public class Armada_SquaresWithSwoopers : EnemyArmada
    {
        public Armada_SquaresWithSwoopers(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("ppppp  ppppp  ppppp");
            processArmadaString("p   p  p   p  p   p");
            processArmadaString("p s p  p z p  p s p");
            processArmadaString("ppppp  ppppp  ppppp");
        }
    }

    /// <summary>
    /// Five mirror-symmetric 19-character rows. p and P outline a ring with z at the top corners
    /// and d at the bottom corners, and pairs of d and s sit inside it.
    /// </summary>
    public class Armada_Oval : EnemyArmada
    {
        public Armada_Oval(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            // The third row's 11-space gap is the widest opening in this outline.
            processArmadaString("z     ppppppp     z");
            processArmadaString("  ppppp d d ppppp  ");
            processArmadaString("PPpp           ppPP");
            processArmadaString("  PPPPp s s pPPPP  ");
            processArmadaString("d     PPPPPPP     d");
        }
    }

    /// <summary>
    /// Uses only d, z and P. Nine P top the centre at columns 5-13, a PPP sits below them at 8-10,
    /// and d and z fill the flanks.
    /// </summary>
    public class Armada_ZigZagsDroppers : EnemyArmada
    {
        public Armada_ZigZagsDroppers(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("d  d PPPPPPPPP d  d");
            processArmadaString(" d  z z PPP z z  d ");
            processArmadaString("  d  d   d   d  d  ");
            processArmadaString("z  zd z d d z dz  z");
        }
    }

    /// <summary>
    /// Five 18-character rows in which z draws a Z. Six z form the top and bottom bars, and a zz
    /// pair steps one column left per row between them (columns 9-10, 8-9, 7-8).
    /// </summary>
    public class Armada_BigZ : EnemyArmada
    {
        public Armada_BigZ(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("      zzzzzz      ");
            processArmadaString("p p p    zz  p   p");
            processArmadaString(" s s    zz    s s ");
            processArmadaString("p p p  zz    p p p");
            processArmadaString("      zzzzzz      ");
        }
    }

    /// <summary>
    /// Four mirror-symmetric 18-character rows with p around the centre, d in the outer columns of
    /// the third row, and PP pairs and an ss pair on the bottom row.
    /// </summary>
    public class Armada_PatrollerDropperCluster : EnemyArmada
    {
        public Armada_PatrollerDropperCluster(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("       p  p       ");
            processArmadaString("    ppp pp ppp    ");
            processArmadaString("d  d  p pp p  d  d");
            processArmadaString(" PP   p ss p   PP ");
        }
    }

    /// <summary>
    /// The P cells spell the letters L, M and G across five 18-character rows, with the first and
    /// last columns left blank.
    /// </summary>
    public class Armada_LMG : EnemyArmada
    {
        public Armada_LMG(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString(" P    P   P  PPPP ");
            processArmadaString(" P    PP PP  P    ");
            processArmadaString(" P    P P P  P PP ");
            processArmadaString(" P    P   P  P  P ");
            processArmadaString(" PPP  P   P  PPPP ");
        }
    }

    /// <summary>
    /// A PP pair runs down columns 8-9 through all five 18-character rows. In the fourth row it
    /// widens to PPPP at columns 7-10, with solid p on both sides.
    /// </summary>
    public class Armada_PatrollerDropperCluster2 : EnemyArmada
    {
        public Armada_PatrollerDropperCluster2(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("        PP        ");
            processArmadaString(" d d d  PP  d d d ");
            processArmadaString("  d d P PP P d d  ");
            processArmadaString("pppppppPPPPppppppp");
            processArmadaString("        PP        ");
        }
    }

    /// <summary>
    /// Open-bottomed p outlines at both outer edges each hold an h. Between them, P, s and z form
    /// an X-like shape across five 18-character rows.
    /// </summary>
    public class Armada_PatrollerHomerX : EnemyArmada
    {
        public Armada_PatrollerHomerX(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("ppppp z    z ppppp");
            processArmadaString("p   p  P  P  p   p");
            processArmadaString("p h p   PP   p h p");
            processArmadaString("p   p  s  s  p   p");
            processArmadaString("p   p z    z p   p");
        }
    }

    /// <summary>
    /// Five mirror-symmetric 18-character rows using z, p, s, h and P but no d. The P cells outline
    /// a diamond around the central hh pair.
    /// </summary>
    public class Armada_EverythingCluster : EnemyArmada
    {
        public Armada_EverythingCluster(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("        PP        ");
            processArmadaString("z p s  P  P  s p z");
            processArmadaString(" php  P hh P  php ");
            processArmadaString("z p s  P  P  s p z");
            processArmadaString("        PP        ");
        }
    }

    /// <summary>
    /// Four mirror-symmetric 18-character rows. dd pairs sit above and below pppp groups at columns
    /// 1-4, 7-10 and 13-16, over a bottom row of P.
    /// </summary>
    public class Armada_PatrollerDropperCluster3 : EnemyArmada
    {
        public Armada_PatrollerDropperCluster3(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("  dd    dd    dd  ");
            processArmadaString(" pppp  pppp  pppp ");
            processArmadaString("  dd    dd    dd  ");
            processArmadaString("PP  PPPP  PPPP  PP");
        }
    }

    /// <summary>
    /// Five mirror-symmetric 18-character rows: three hh pairs on top, d scattered beneath them,
    /// ten P between two z in the fourth row, and z pairs at the bottom corners.
    /// </summary>
    public class Armada_SpaceInvader : EnemyArmada
    {
        public Armada_SpaceInvader(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("     hh hh hh     ");
            processArmadaString("dd  d  d  d  d  dd");
            processArmadaString("  dd          dd  ");
            processArmadaString(" z  PPPPPPPPPP  z ");
            processArmadaString("z z            z z");
        }
    }

    /// <summary>
    /// Five mirror-symmetric 18-character rows: PPPP blocks on top, pz and zp columns framing six d
    /// in the third row, hh squares in the flanks and ssss at the bottom edges.
    /// </summary>
    public class Armada_SpaceInvader2 : EnemyArmada
    {
        public Armada_SpaceInvader2(CalnoNorGame game, int x, int y, int spawnHeight, Vector2 cam, Vector2 gridSize, Vector2 shipGridSize, int diff, Random rn, int tipNum)
            : base(game, x, y, spawnHeight, cam, gridSize, shipGridSize, diff, rn, tipNum)
        {

            processArmadaString("  PPPP      PPPP  ");
            processArmadaString(" hh pz      zp hh ");
            processArmadaString(" hh pzddddddzp hh ");
            processArmadaString("    pz      zp    ");
            processArmadaString("ssss z      z ssss");
        }
    }


}
