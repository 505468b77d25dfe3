using UnityEngine;

/// <summary>
/// A weapon's stats.
/// </summary>
public class weaponInfo : MonoBehaviour
{
	public float weaponDamage;
	public float weaponSpeed;
	public float tiredSpeed;
}
