/*
 * Names five power-up kinds, valued 0 (Multishot) to 4 (Shield) in declaration order.
 */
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
    public enum PowerUp
    {
        Multishot,
        Drone,
        Laser,
        BigBoomer,
        Shield
    }
}
