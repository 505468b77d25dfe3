using UnityEngine;

/// <summary>
/// The player's build mode, closed when the game pauses.
/// </summary>
public class PlayerBuild : MonoBehaviour
{
	public GameObject BuildMode;

	void CloseBuildMode()
	{
		BuildMode.SetActive(false);
	}
}
