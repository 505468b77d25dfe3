/*
 * Checks the player's lights, carried logs, menus, hints, bench seating and fire lighting. Each
 * test drives the example scene with command strings, then reads back parts, light values,
 * animator and FSM variables, and spawned clones. Some tests first set a field such as
 * BatteryCharge or HasPedometer, or force a part active, so a command's effect on it can be seen.
 */
using UnityEngine;
using Xunit;

public class WorldTests : PlayerScene
{
	[Fact]
	public void AHeldFlareGrowsThenFadesAndGoesOut()
	{
		// After a wait of 5 the range should be 50; after 46 in all it has fallen into 40 to 49.
		// After 56 the flare is gone, a FlareDead clone has spawned and the hand is free for a
		// stick.
		Run("send TookFlare", "wait 5");
		Assert.Equal(50f, items.FlareLight.range, 0);
		Run("wait 41");
		Assert.InRange(items.FlareLight.range, 40f, 49f);
		Run("wait 10");
		Assert.False(Shown("FlareHeld"));
		Assert.NotNull(Spawned("FlareDead"));
		Run("send GotStick");
		Assert.True(Shown("StickHeld"));
	}

	[Fact]
	public void TheLighterButtonTogglesTheLastLightAndTheLighterCatches()
	{
		Run("down Lighter");
		Assert.True(Shown("LighterHeld") && On("lighterHeld"));
		// The loop stops once the flame shows or after 1000 frames, so a lighter that never
		// catches fails the assert instead of hanging.
		for(int frame = 0; frame < 1000 && !Shown("LighterFlame"); frame++)
		{
			EngineLoop.Frame();
		}
		Assert.True(Shown("LighterFlame"));
		Run("down Lighter");
		Assert.False(Shown("LighterHeld"));
		// A wait of 10 with the torch held should leave BatteryCharge at 98, within 0.1.
		Run("send GotPlasticTorch", "wait 10");
		Assert.Equal(98f, items.BatteryCharge, 1);
		Run("down Lighter", "down Lighter");
		Assert.True(Shown("PlasticTorchHeld"));
	}

	[Fact]
	public void TheTorchDimsAsItDrainsAndTheLighterStandsInWhenItIsFlat()
	{
		Run("send GotPlasticTorch");
		// Each band holds a charge, then the lowest and highest intensity allowed: 15 gives 0.3 to
		// 0.4, 8 gives 0.1 to 0.3 and 3 gives 0.01 to 0.03.
		foreach(float[] band in new[] { new[] { 15f, 0.3f, 0.4f }, new[] { 8f, 0.1f, 0.3f }, new[] { 3f, 0.01f, 0.03f } })
		{
			items.BatteryCharge = band[0];
			Run("wait 0.02");
			Assert.InRange(items.PlasticTorchLight.intensity, band[1], band[2]);
		}
		// With a nearly flat battery, the Lighter press should stow the torch and bring out the
		// lighter.
		items.BatteryCharge = 0.001f;
		Run("wait 0.1", "down Lighter");
		Assert.False(Shown("PlasticTorchHeld"));
		Assert.True(Shown("Inv_PlasticTorchModel") && Shown("LighterHeld"));
		Run("send ChargeTorch");
		Assert.Equal(100f, items.BatteryCharge);
	}

	[Fact]
	public void OnlyAHeldTorchGetsBloody()
	{
		Run("send BloodyTorch");
		// default(Color) is all zeros, so a BloodyTorch sent with no torch held must leave the
		// colour untouched.
		Assert.Equal(default(Color), items.PlasticTorchLight.color);
		Run("send GotPlasticTorch", "send BloodyTorch");
		Assert.Equal(items.TorchBloodyColor, items.PlasticTorchLight.color);
		Run("send CleanTorch");
		Assert.Equal(items.TorchBaseColor, items.PlasticTorchLight.color);
	}

	[Fact]
	public void TheFireStickBurnsDownTwiceAsFastInTheRain()
	{
		ParticleScaler flame = Example.Parts["FireStickFlame"].GetComponent<ParticleScaler>();
		Run("send GotFireStick", "wait 10.1");
		// In the rain the scale should fall from 0.094 to 0.092 over a wait of 1. After 50 more
		// the fire stick is out of the hand and spawned in the world.
		Assert.Equal(0.094f, flame.particleScale, 3);
		Run("set Clock.Raining true", "wait 1");
		Assert.Equal(0.092f, flame.particleScale, 3);
		Run("wait 50");
		Assert.False(Shown("FireStickHeld"));
		Assert.NotNull(Spawned("FireStick"));
	}

	[Fact]
	public void TwoLogsAreCarriedAndAThirdGoesBack()
	{
		// The third log should come back as one Log clone, with two logs carried and the drop
		// button shown.
		Run("send GotLog", "send GotLog", "send GotLog", "wait 0.02");
		Assert.Equal(2, PlayerItems.Logs);
		Assert.True(Shown("LogHeld1") && Shown("LogHeld2") && Shown("DropButton"));
		Assert.Equal(1, Copies("Log"));
		Run("send UsedWood");
		Assert.Equal(1, PlayerItems.Logs);
		Assert.False(Shown("LogHeld2"));
		// One more log and a Drop clear both carried logs, taking Log clones from 1 to 3.
		Run("send GotLog", "down Drop");
		Assert.Equal(0, PlayerItems.Logs);
		Assert.False(Shown("LogHeld1") || On("logHeld"));
		Assert.Equal(3, Copies("Log"));
		Run("send GotLog", "send GotLog", "send EquipStick");
		Assert.Equal(0, PlayerItems.Logs);
		Assert.False(On("logHeld"));
	}

	[Fact]
	public void TheInventoryButtonOpensTheInventoryAndEscCloses()
	{
		// Forced on so the Inventory press can be seen hiding them.
		Example.Parts["Book"].SetActive(true);
		Example.Parts["TutInventory"].SetActive(true);
		Run("down Inventory");
		Assert.True(PlayerInventory.InventoryOpen && Shown("Inventory"));
		Assert.False(Screen.lockCursor || Shown("Book") || Shown("TutInventory"));
		Run("down Esc");
		Assert.False(PlayerInventory.InventoryOpen || Shown("Inventory"));
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void EscapePausesAndHoldsTimersUntilResumed()
	{
		// BuildMode is forced on so the pause can be seen hiding it. A wait of 10 while paused
		// must not end the LightTheFire lean; only 4.1 after resuming does.
		Example.Parts["BuildMode"].SetActive(true);
		Run("send LightTheFire", "key Escape");
		Assert.True(Shown("PauseMenu"));
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Shown("BuildMode") || Screen.lockCursor);
		Run("wait 10");
		Assert.True(On("leanForward"));
		Run("key Escape", "wait 4.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("PauseMenu") || On("leanForward"));
	}

	[Fact]
	public void POpensAndClosesThePedometerAndPutsTheCassettePlayerAway()
	{
		// After CloseWalkMan the cassette player still shows after a wait of 1 and is gone after
		// 2.1 in all.
		Run("send GotCassettePlayer", "send CloseWalkMan", "wait 1");
		Assert.True(Shown("WalkManHeld"));
		Run("wait 1.1");
		Assert.False(Shown("WalkManHeld"));
		Run("send GotCassettePlayer", "key P");
		Assert.True(Shown("Pedometer") && Shown("PedometerCam") && On("pedHeld"));
		Assert.False(Shown("WalkManHeld") || On("walkmanHeld"));
		Run("key P");
		Assert.False(Shown("Pedometer") || On("pedHeld"));
	}

	[Fact]
	public void PDoesNothingWhileDrawingTheBowOrWithoutAPedometer()
	{
		// P is pressed once mid-draw, and once after release with HasPedometer, an instance field,
		// cleared; neither press may show the pedometer.
		Run("set PlayerInventory.Arrows 1", "send GotBow", "down Fire1", "key P");
		Assert.False(Shown("Pedometer"));
		Example.Player.GetComponent<PlayerInventory>().HasPedometer = false;
		Run("up Fire1", "key P");
		Assert.False(Shown("Pedometer"));
	}

	[Fact]
	public void InACaveWithoutALightTheLighterHintShows()
	{
		Run("set Clock.InCave true", "send GotLighter", "send DontShowLighter", "wait 0.1");
		Assert.False(Shown("TutLighter"));
		Run("down Lighter", "wait 0.02");
		Assert.True(Shown("TutLighter"));
	}

	[Fact]
	public void AtNightTheLighterHintShowsOnceAfterAMinute()
	{
		// The hint is hidden at 59 and shown at 61. A Lighter press hides it, and it does not
		// return after a second press and a wait of 5.
		Run("set Clock.Dark true", "wait 59");
		Assert.False(Shown("TutLighter"));
		Run("wait 2");
		Assert.True(Shown("TutLighter"));
		Run("down Lighter");
		Assert.False(Shown("TutLighter"));
		Run("down Lighter", "wait 5");
		Assert.False(Shown("LighterHeld") || Shown("TutLighter"));
	}

	[Fact]
	public void SittingOnABenchFromBehindThenStandingUp()
	{
		SimpleMouseRotator body = Example.Player.GetComponent<SimpleMouseRotator>();
		SimpleMouseRotator camera = GameObject.Find("Main Camera").GetComponent<SimpleMouseRotator>();
		// From the start, behind the bench, sitting puts the player at z 4 with seatOffset -10,
		// stops body rotation and jumping, and sets the camera's range to 170. The same message
		// again stands up and restores them.
		Run("send SitOnBench Bench");
		Assert.Equal(4f, Example.Player.transform.position.z, 3);
		Assert.Equal(-10f, fsm.FsmVariables.GetFsmFloat("seatOffset").Value);
		Assert.True(fsm.FsmVariables.GetFsmBool("seatedBool").Value && items.onBench);
		Assert.False(body.enabled || Example.Player.GetComponent<FirstPersonCharacter>().canJump);
		Assert.Equal(170f, camera.rotationRange.y);
		Run("send SitOnBench Bench");
		Assert.True(body.enabled && Example.Player.GetComponent<FirstPersonCharacter>().canJump);
		Assert.False(fsm.FsmVariables.GetFsmBool("seatedBool").Value || items.onBench);
		Assert.Equal(0f, camera.rotationRange.y);
	}

	[Fact]
	public void SittingDownFromTheFrontSeatsInFront()
	{
		// Moving 10 along z first seats the player in front, at z 6 with seatOffset 10.
		Run("move 0 0 10", "send SitOnBench Bench");
		Assert.Equal(6f, Example.Player.transform.position.z, 3);
		Assert.Equal(10f, fsm.FsmVariables.GetFsmFloat("seatOffset").Value);
	}

	[Fact]
	public void LightingAFireLeansForwardThenPutsTheLighterAwayOutsideCaves()
	{
		// Outside a cave the lighter and the lean both end 4.1 after LightTheFire; after InCave
		// the lighter stays out.
		Run("send LightTheFire");
		Assert.True(Shown("LighterHeld") && On("leanForward"));
		Run("wait 4.1");
		Assert.False(Shown("LighterHeld") || On("leanForward"));
		Run("send InCave", "send LightTheFire", "wait 4.1");
		Assert.True(Shown("LighterHeld"));
	}
}
