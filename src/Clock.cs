using UnityEngine;

/// <summary>
/// The world's cave, night and weather state.
/// </summary>
public class Clock : MonoBehaviour
{
	public static bool InCave;
	public static bool Dark;
	public static bool Raining;
}
