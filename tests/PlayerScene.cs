/*
 * Rebuilds the example scene before each test, after clearing the Clock flags, and keeps the
 * player's PlayerItems, Animator and PlayMakerFSM for subclasses. Run feeds commands to
 * Example.Run in order, and the remaining members only read state back.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The example's scene, freshly built for each test, driven by its commands.
/// </summary>
public abstract class PlayerScene
{
	protected readonly PlayerItems items;
	protected readonly Animator animator;
	protected readonly PlayMakerFSM fsm;

	protected PlayerScene()
	{
		// These Clock fields are static and tests set them, so each scene starts with all three
		// off.
		Clock.InCave = false;
		Clock.Dark = false;
		Clock.Raining = false;
		Example.Build();
		items = Example.Player.GetComponent<PlayerItems>();
		animator = Example.Player.GetComponentInChildren<Animator>();
		fsm = Example.Player.GetComponentInChildren<PlayMakerFSM>();
	}

	protected static void Run(params string[] commands)
	{
		foreach(string command in commands)
		{
			Example.Run(command);
		}
	}

	protected static bool Shown(string part)
	{
		return Example.Parts[part].activeSelf;
	}

	protected bool On(string animatorBool)
	{
		return animator.GetBool(animatorBool);
	}

	protected static int Count(string field)
	{
		// An unknown field name makes GetField return null, so GetValue throws.
		return (int)typeof(PlayerInventory).GetField(field).GetValue(null);
	}

	protected static GameObject Spawned(string prefab)
	{
		// The last match in EngineLoop.objects, or null when there is none.
		return EngineLoop.objects.LastOrDefault(o => o.name == prefab + "(Clone)");
	}

	protected static int Copies(string prefab)
	{
		return EngineLoop.objects.Count(o => o.name == prefab + "(Clone)");
	}

	protected float Stamina
	{
		get { return Example.Player.GetComponent<PlayerStats>().Stamina; }
	}
}
