/*
 * Player component holding the weapon currently in hand, if any.
 */
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class GTAThirdPersonCharacter : MonoBehaviour
    {
        public Weapon currentWeapon;
    }
}
