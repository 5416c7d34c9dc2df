/*
 * Checks, after frames have run, whether the hide-weapon button is active for each player and
 * weapon state.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class HideWeaponBtnTests : SceneTest
{
    [Fact]
    public void ButtonFollowsUsableWeaponsOnceThereIsAPlayerAndALoadedRangedWeaponKeepsIt()
    {
        Scene scene = Scene.Build();
        GameObject player = scene.Inventory.gameObject;
        // An inactive player is invisible to FindWithTag, and the test expects the button to stay
        // shown until a player is found.
        player.SetActive(false);
        Scene.Run(3f);
        Assert.True(scene.HideWeaponButton.activeSelf);
        player.SetActive(true);
        Scene.Run(2f);
        Assert.False(scene.HideWeaponButton.activeSelf);
        scene.Inventory.weapons.Add(Weapon.WeaponID.knife);
        Scene.Run(1f);
        Assert.True(scene.HideWeaponButton.activeSelf);
        scene.Inventory.weapons.Clear();
        // With no owned weapons, an equipped ranged weapon keeps the button while it holds ammo
        // and loses it at 0.
        RangedWeapon gun = player.AddComponent<RangedWeapon>();
        gun.WeaponAmmo = 3;
        player.GetComponent<GTAThirdPersonCharacter>().currentWeapon = gun;
        Scene.Run(1f);
        Assert.True(scene.HideWeaponButton.activeSelf);
        gun.WeaponAmmo = 0;
        Scene.Run(1f);
        Assert.False(scene.HideWeaponButton.activeSelf);
    }

    [Theory]
    [InlineData(Weapon.WeaponID.molotov, false, 2, true)]
    [InlineData(Weapon.WeaponID.pistol, true, 0, false)]
    [InlineData(Weapon.WeaponID.shotgun, false, 8, false)]
    [InlineData(Weapon.WeaponID.rocketgun, true, 1, true)]
    public void MolotovsNeedBulletsAndGunsMustAlsoBeOwned(Weapon.WeaponID weapon, bool owned, int bullets, bool shown)
    {
        Scene scene = Scene.Build();
        if (owned)
            scene.Inventory.weapons.Add(weapon);
        scene.Inventory.bullets[(int)weapon] = bullets;
        Scene.Run(2f);
        Assert.Equal(shown, scene.HideWeaponButton.activeSelf);
    }
}
