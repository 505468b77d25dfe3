using UnityEngine;

/// <summary>
/// LODMult scales the distances at which models change.
/// </summary>
public class TheForestAtmosphere : MonoBehaviour
{
	public static float LODMult = 1f;
}
