/*
 * Checks what the player holds, stows, drops and attacks with. Each test runs command strings
 * through the scene that PlayerScene builds, then reads back shown parts, animator bools,
 * PlayerInventory counts, spawned clones and the events recorded on fsm. Each test starts from a
 * freshly built scene, so no state carries over from another test. Within a test, each Run
 * continues from the state the last one left, so later asserts depend on every earlier command.
 */
using System.Linq;
using Xunit;

public class HandTests : PlayerScene
{
	[Fact]
	public void PickUpGoesToTheEmptyHandElseToTheInventory()
	{
		// Two sticks, then one rock, head, arm and leg: the first stick fills the empty hand, and
		// every item after it, the second stick included, is expected to be stowed with a count of
		// 1.
		Run("send GotStick", "send GotStick", "send GotRock", "send GotHead", "send GotArm", "send GotLeg");
		Assert.True(Shown("StickHeld") && On("stickHeld") && PlayerItems.HasStick);
		Assert.False(Shown("RockHeld") || Shown("HeadHeld") || Shown("ArmHeld") || Shown("LegHeld"));
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "Sticks", "Rocks", "Heads", "Arms", "Legs" }.Select(Count));
	}

	/// <summary>
	/// Rock and head expect the rockHeld pose; arm and leg expect the stickHeld pose.
	/// </summary>
	[Theory]
	[InlineData("GotRock", "RockHeld", "rockHeld")]
	[InlineData("GotHead", "HeadHeld", "rockHeld")]
	[InlineData("GotArm", "ArmHeld", "stickHeld")]
	[InlineData("GotLeg", "LegHeld", "stickHeld")]
	public void EachPickUpEquipsIntoAnEmptyHand(string message, string held, string pose)
	{
		Run("send " + message);
		Assert.True(Shown(held) && On(pose));
	}

	[Fact]
	public void WeaponsStayOwnedAndTheAxeComesBackAfterADrop()
	{
		// Equipping the stick while the axe is held should stow the axe as its inventory model,
		// and dropping the stick should bring the axe back.
		Run("send GotAxe", "send EquipStick");
		Assert.True(Shown("StickHeld") && Shown("Inv_AxeModel"));
		Assert.False(Shown("AxeHeld"));
		Run("send DropStick");
		Assert.True(Shown("AxeHeld"));
		// Of these four, only the rusty axe should end up held. The others and the earlier axe
		// show as inventory models, and GotTornMetal is the send expected to show
		// Inv_PlaneAxeModel.
		Run("send GotTornMetal", "send GotBow", "send GotFlareGun", "send GotAxeRusty");
		Assert.True(Shown("AxeRustyHeld") && Shown("Inv_AxeRustyModel") && Shown("Inv_PlaneAxeModel") && Shown("Inv_BowModel") && Shown("Inv_FlareGunModel"));
		Assert.False(Shown("AxeHeld") || Shown("AxePlaneHeld") || Shown("BowHeld") || Shown("FlareGunHeld"));
	}

	[Fact]
	public void DropLeavesHeldItemsInTheWorldAndGivesUpOwnedOnes()
	{
		// Each Drop follows a single pickup. Stick and rock must leave active clones, while bow
		// and axe are only checked to spawn one.
		Run("send GotStick", "down Drop", "send GotRock", "down Drop", "send GotBow", "down Drop", "send GotAxe", "down Drop");
		Assert.True(Spawned("Stick").activeSelf && Spawned("Rock").activeSelf);
		Assert.NotNull(Spawned("Bow"));
		Assert.NotNull(Spawned("Axe"));
		Assert.False(Shown("StickHeld") || Shown("RockHeld") || Shown("BowHeld") || Shown("AxeHeld") || PlayerItems.HasStick || PlayerItems.HasRock);
		Assert.False(Shown("Inv_BowModel") || Shown("Inv_AxeModel"));
		Run("send GotAxe", "send EquipStick", "down Drop");
		Assert.True(Shown("AxeHeld") && Shown("Inv_AxeModel"));
	}

	[Fact]
	public void MeleeAttacksSendTheirEventAndCostStamina()
	{
		// One Fire1 each with stick, spear, rock, axe and fire stick, the last expected to send
		// stickAttack. Stamina falls from 100, the value the next test keeps, to 80.
		Run("send GotStick", "down Fire1", "send GotSpear", "down Fire1", "send EquipRock", "down Fire1", "send GotAxe", "down Fire1", "send GotFireStick", "down Fire1");
		Assert.Equal(new[] { "stickAttack", "spearAttack", "rockAttack", "axeAttack", "stickAttack" }, fsm.Events);
		Assert.Equal(80f, Stamina);
	}

	[Fact]
	public void Fire1DoesNothingWhileTheInventoryOrPauseMenuIsOpen()
	{
		// Fire1 is pressed once after the first Inventory press and once after Escape; neither
		// press may send an event or use stamina.
		Run("send GotStick", "down Inventory", "down Fire1", "down Inventory", "key Escape", "down Fire1");
		Assert.Empty(fsm.Events);
		Assert.Equal(100f, Stamina);
	}

	[Fact]
	public void AltFireBlocksAndRaisesTheSpear()
	{
		Run("send GotStick", "down AltFire", "up AltFire");
		// Pressing and releasing AltFire with the stick should give stickBlock, then resetBlock
		// twice, in that order.
		Assert.Equal(new[] { "stickBlock", "resetBlock", "resetBlock" }, fsm.Events);
		Run("send GotSpear", "down AltFire");
		Assert.True(On("spearRaiseBool"));
		Run("up AltFire");
		Assert.False(On("spearRaiseBool"));
	}

	[Fact]
	public void TheBowShootsADrawnArrowAtNoMoreThanFullForce()
	{
		// With three arrows set, the bow is drawn, held through a wait of 6 and released after the
		// animator command. The arrow should leave at 200, one arrow is spent and bowFireBool
		// stays on.
		Run("set PlayerInventory.Arrows 3", "send GotBow", "down Fire1", "wait 6", "anim attacking 1", "up Fire1");
		Assert.Equal(200f, Spawned("Arrow").rigidbody.velocity.magnitude, 2);
		Assert.Equal(2, PlayerInventory.Arrows);
		Assert.True(On("bowFireBool"));
	}

	[Fact]
	public void AnEarlyReleaseOrAltFireCancelsTheShot()
	{
		// Two shots are cancelled: the first is released after a wait of only 1, and the second is
		// stopped by AltFire during the draw. So no Arrow clone exists and all three arrows
		// remain.
		Run("set PlayerInventory.Arrows 3", "send GotBow", "down Fire1", "wait 1", "up Fire1", "down Fire1", "down AltFire", "anim attacking 1", "up Fire1");
		Assert.Null(Spawned("Arrow"));
		Assert.Equal(3, PlayerInventory.Arrows);
	}

	[Fact]
	public void ThrowsLeaveAfterTheirWindUp()
	{
		// The flare must not exist straight after Fire1; it is checked only after the later waits.
		Run("set PlayerInventory.Molotovs 1", "send TookFlare", "down Fire1");
		Assert.Null(Spawned("Flare"));
		Run("wait 0.5", "send CraftMolotov", "wait 0.2", "down Fire1", "wait 0.6", "send CraftBombTimed", "wait 0.2", "down Fire1", "wait 0.6");
		Run("send CraftBombSticky", "wait 0.6", "down Fire1", "wait 0.6", "send GotTennisBall", "down Fire1", "wait 0.5", "send GotSmallRock", "down Fire1", "wait 0.5");
		Assert.All(new[] { "Flare", "Molotov", "BombTimed", "BombSticky", "TennisBall", "SmallRock" }, thrown => Assert.NotNull(Spawned(thrown)));
		// Flare, tennis ball and small rock expect ballAttack; the molotov and both bombs expect
		// molotovAttack. The one molotov set at the start is used up.
		Assert.Equal(new[] { "ballAttack", "molotovAttack", "molotovAttack", "molotovAttack", "ballAttack", "ballAttack" }, fsm.Events);
		Assert.Equal(0, PlayerInventory.Molotovs);
	}

	[Fact]
	public void TheFlareGunFiresWhileItHasFlares()
	{
		Run("send GotFlareGun");
		// Six presses should fire only five ShotFlare clones, each at 150.
		Run(Enumerable.Repeat("down Fire1", 6).ToArray());
		Assert.Equal(5, Copies("ShotFlare"));
		Assert.Equal(150f, Spawned("ShotFlare").rigidbody.velocity.magnitude, 2);
	}

	[Fact]
	public void CraftingUsesTheInventoryFirst()
	{
		// Starts with a stick in hand plus one stick and one rock stowed. After CraftAxe one stick
		// and no rock should remain stowed, with the crafted axe held.
		Run("set PlayerInventory.Sticks 1", "set PlayerInventory.Rocks 1", "send GotStick", "send CraftAxe");
		Assert.True(Shown("AxeCraftedHeld") && On("axeHeld"));
		Assert.Equal(new[] { 1, 0 }, new[] { "Sticks", "Rocks" }.Select(Count));
		Run("set PlayerInventory.Cloth 1", "send CraftStickUpgrade");
		Assert.True(Shown("StickHeldUpgraded") && Shown("Inv_AxeCraftedModel") && PlayerItems.StickUpgrade);
		// With teeth 10 and feathers 3, both upgrades should leave damage 3, speed 1 and
		// tiredSpeed 0.
		Run("set PlayerInventory.Teeth 10", "set PlayerInventory.Feathers 3", "send CraftStickUpgradeTeeth", "send CraftStickUpgradeFeathers");
		Assert.True(Shown("TeethUpgrade") && Shown("FeathersUpgrade"));
		Assert.Equal(new[] { 3f, 1f, 0f }, new[] { items.UpgradeStickStats.weaponDamage, items.UpgradeStickStats.weaponSpeed, items.UpgradeStickStats.tiredSpeed });
		// The spear uses the stick and rock set here, after which all five counts are expected at
		// 0.
		Run("set PlayerInventory.Sticks 1", "set PlayerInventory.Rocks 1", "send CraftSpear");
		Assert.True(Shown("SpearHeld"));
		Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { "Sticks", "Rocks", "Cloth", "Teeth", "Feathers" }.Select(Count));
	}

	[Fact]
	public void TheUpgradedStickIsShownAndGoesBackAsItself()
	{
		// The upgraded stick, once stowed by equipping the rock, shows as its own inventory model
		// and adds nothing to Sticks.
		Run("send GotStickUpgraded");
		Assert.True(Shown("StickHeldUpgraded"));
		Run("send EquipRock");
		Assert.True(Shown("Inv_StickUpgradedModel"));
		Assert.Equal(0, PlayerInventory.Sticks);
	}

	[Theory]
	[InlineData("Stick", true)]
	[InlineData("Rock", true)]
	[InlineData("Arm", false)]
	[InlineData("Leg", false)]
	[InlineData("Head", false)]
	public void UsingUpTakesFromTheInventoryOrTheHandFirst(string item, bool inventoryFirst)
	{
		// With two of an item, one is held and one stowed. For Stick the first Used takes the
		// stowed one, so it stays held and Sticks is 0. For Arm it takes the held one, so Arms
		// stays 1. The second Used empties both either way.
		Run("send Got" + item, "send Got" + item, "send Used" + item);
		Assert.Equal(inventoryFirst, Shown(item + "Held"));
		Assert.Equal(inventoryFirst ? 0 : 1, Count(item + "s"));
		Run("send Used" + item);
		Assert.False(Shown(item + "Held"));
		Assert.Equal(0, Count(item + "s"));
	}

	[Fact]
	public void BodiesAreHeldStashedDroppedAndUsed()
	{
		// Fish and lizard body should each be stowed with a count of 1, while the rabbit body is
		// held.
		Run("send HoldFish", "send HoldLizardBody", "send HoldRabbitBody");
		Assert.Equal(new[] { 1, 1 }, new[] { "Fish", "LizardBodies" }.Select(Count));
		Assert.True(Shown("RabbitBodyHeld") && PlayerItems.HasRabbitBody);
		Run("down Drop");
		Assert.NotNull(Spawned("RabbitSpawn"));
		Assert.False(Shown("RabbitBodyHeld") || PlayerItems.HasRabbitBody);
		// Using the fish just held should empty the hand and clear genericHeld.
		Run("send HoldFish", "send UsedFish");
		Assert.False(Shown("FishHeld") || On("genericHeld"));
		// A live rabbit shows RabbitGuide; using it clears the part and HasRabbit.
		Run("send GotRabbit");
		Assert.True(Shown("RabbitGuide") && PlayerItems.RabbitIsAlive);
		Run("send UsedRabbit");
		Assert.False(Shown("RabbitGuide") || PlayerItems.HasRabbit);
	}
}
