/*
 * Weapon component: an ID enum and the ammo it currently holds.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public enum WeaponID
    {
        knife,
        molotov,
        pistol,
        automatic,
        shotgun,
        rocketgun
    }

    public int WeaponAmmo;
}
