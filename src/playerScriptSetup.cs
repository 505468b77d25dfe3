using UnityEngine;

/// <summary>
/// Finds the player's FSM on its own object, in Awake, so other scripts can read it in Start.
/// </summary>
public class playerScriptSetup : MonoBehaviour
{
	public PlayMakerFSM pmControl;

	void Awake()
	{
		pmControl = GetComponent<PlayMakerFSM>();
	}
}
