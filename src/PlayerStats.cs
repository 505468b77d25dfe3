using UnityEngine;

/// <summary>
/// Stamina, and the fixed cost of each kind of swing.
/// </summary>
public class PlayerStats : MonoBehaviour
{
	public float Stamina = 100f;

	public void UsedStick()
	{
		Stamina -= 5f;
	}

	public void UsedRock()
	{
		Stamina -= 3f;
	}

	public void UsedAxe()
	{
		Stamina -= 7f;
	}
}
