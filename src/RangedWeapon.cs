/// <summary>
/// Weapon subtype adding no members; only its type sets it apart.
/// </summary>
public class RangedWeapon : Weapon
{
}
