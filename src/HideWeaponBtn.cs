/*
 * Shows or hides this game object according to whether the tagged player has something usable. A
 * repeating timer calls Work, which first caches the player's inventory. Later calls keep the
 * object active when the inventory holds a usable weapon, leave it unchanged while the equipped
 * weapon is ranged with ammo, and otherwise deactivate it.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class HideWeaponBtn : MonoBehaviour 
{
	CharInventory _characterInventory;

	void Start () 
	{
		// Runs immediately, then every 0.75 seconds; the string must match the Work method name.
		InvokeRepeating ("Work", 0.0f, 0.75f);
	}

	void Work()
	{
		// A call that only looks up the player does no check, so the first check happens one
		// interval later.
		if(_characterInventory == null)
		{
			FindPlayer ();
			return;
		}

		if(CheckWeapon())
		{
			gameObject.SetActive (true);
			return;
		}

		GameObject player = GameObject.FindWithTag ("Player");
		if (!player) 
		{
			return;
		}

		GTAThirdPersonCharacter character = player.GetComponent<GTAThirdPersonCharacter> ();
		// A loaded ranged weapon in hand returns without changing the current active state.
		if (character.currentWeapon && character.currentWeapon is RangedWeapon && character.currentWeapon.WeaponAmmo > 0 ) 
		{
			return;
		}

		gameObject.SetActive (false);
	}

	void FindPlayer()
	{
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		if (player != null) 
		{
			_characterInventory = player.GetComponent<CharInventory> ();
		}
	}

	void OnDisable()
	{
		GameObject player = GameObject.FindWithTag ("Player");
		if(player == null)
		{
			return;
		}
		GTAThirdPersonCharacter character = player.GetComponent<GTAThirdPersonCharacter> ();
		if(character == null)
		{
			return;
		}
	}
	
	bool CheckWeapon()
	{
		// A knife counts without ammo, and a molotov counts by bullet count alone, with no
		// ownership check.
		if(_characterInventory.HasWeapon(Weapon.WeaponID.knife) )
		{
			return true;
		}

		if(_characterInventory.BulletsCount(Weapon.WeaponID.molotov) > 0)
		{
			return true;
		}

		if(_characterInventory.HasWeapon(Weapon.WeaponID.pistol) && _characterInventory.BulletsCount(Weapon.WeaponID.pistol) > 0)
		{
			return true;
		}

		if(_characterInventory.HasWeapon(Weapon.WeaponID.automatic) && _characterInventory.BulletsCount(Weapon.WeaponID.automatic) > 0)
		{
			return true;
		}

		if(_characterInventory.HasWeapon(Weapon.WeaponID.shotgun) && _characterInventory.BulletsCount(Weapon.WeaponID.shotgun) > 0)
		{
			return true;
		}

		if(_characterInventory.HasWeapon(Weapon.WeaponID.rocketgun) && _characterInventory.BulletsCount(Weapon.WeaponID.rocketgun) > 0)
		{
			return true;
		}

		return false;
	}
}
