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
    public enum CollisionType2D { none, square };
    public enum CollisionAffects { playerOnly, nonPlayerOnly, playerAndNonPlayer };

    public enum AIType { none, patrol };
    public enum ButtonPress { None, Left, Right, Up, Down, Select, Cancel, X, Y };

    public enum AddMode { obj, element };
}
