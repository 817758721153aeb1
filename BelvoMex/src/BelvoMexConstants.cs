using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BelvoMex
{
    //Basic directions
    public enum Direction { north, east, south, west }

    /// <summary>
    /// Lists directions in the order opposite to Direction, shifted by two.
    /// </summary>
    public enum FromDirection { south, west, north, east }

    //3D
    public enum CamType { fps, follow, leftside, rightside, backside, backlook, topdown, mousecam, smart };
    public enum ControlType { fps, fourway, eightway, eightstrafe, leftside, rightside, leftfly, rightfly, keyturn, maze, grid, gridstrafe, mousecam, smart, custom };

    //2D
    // Solid marks the pickups, hazards, effects and portals that report a colResult but are passed
    // through (their glows and beams would otherwise wall off the diamonds); SOLID blocks like square.
    public enum CollisionType2D { none, square, SOLID = square, Solid = none, NONSOLID = none, noneCollisionScanResult = none };
    public enum CollisionAffects { playerOnly, nonPlayerOnly, playerAndNonPlayer, NoGravity };
    public enum TextJustify { zero, left, center, right, Left = left, Center = center, Right = right };

    public enum AIType { none, patrol };
    public enum ButtonPress { None, Left, Right, Up, Down, Select, Cancel, X, Y };

    public enum AddMode { obj, element };

    //Menus
    public enum MenuPosition { absolute, relative };
    public enum MenuOriginX { left, center, right };
    public enum MenuOriginY { top, center, bottom };
    public enum MenuSpacing { absolute, staticSpaced, dynamicSpaced };
    public enum MenuScrollType { none, screenBoundary, selectedInCenter, upDown };

    /// <summary>
    /// A menu element's animation frame sets, in the order Menu adds them after the element's own
    /// default set (none); the games' names stand for the same sets.
    /// </summary>
    public enum MenuAnimationSet
    {
        none, spawn, finalize, select, deselect, chosen, dismissed, total,
        GoOn = select, GoOff = deselect, HighLight = chosen, GoToLight = dismissed,
        MenuJmpInX = select, MenuJmpOutX = deselect, MenuJmpOutKing = chosen, MenuJmpInKing = dismissed,
        moveDown = select, moveUp = deselect
    };

    public enum SlideShowPosition { centered, fullScreen, random };
}
