// Stand-ins for the engine's sample first-person scripts that the player uses: the character
// controller, the mouse look and the particle scaler. Nothing moves; they keep the state the game
// sets.
using UnityEngine;

public class FirstPersonCharacter : MonoBehaviour
{
	public bool canJump = true;

	public void LockView()
	{
		Screen.lockCursor = false;
	}

	public void UnLockView()
	{
		Screen.lockCursor = true;
	}
}

public class SimpleMouseRotator : MonoBehaviour
{
	public Vector2 rotationRange;
	public Quaternion originalRotation;

	public void updateOriginalRotation()
	{
		originalRotation = transform.localRotation;
	}
}

public class ParticleScaler : MonoBehaviour
{
	public float particleScale = 1f;
}
