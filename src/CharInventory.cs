/*
 * Holds the owned weapon IDs plus a bullet count per ID, indexed by the enum's value: six slots
 * for six weapons.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharInventory : MonoBehaviour
{
    public List<Weapon.WeaponID> weapons = new List<Weapon.WeaponID>();
    public int[] bullets = new int[6];

    public bool HasWeapon(Weapon.WeaponID id)
    {
        return weapons.Contains(id);
    }

    public int BulletsCount(Weapon.WeaponID id)
    {
        return bullets[(int)id];
    }
}
