/*
 * Names five weapon kinds, valued 0 (Missile) to 4 (LightningStorm). MultiShot here differs in
 * case from PowerUp's Multishot.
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
    public enum WeaponType
    {
        Missile,
        MultiShot,
        BigBoomer,
        Laser,
        LightningStorm
    }
}
