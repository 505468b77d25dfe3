/*
 * Keeps the player's item counts in static fields, and switches objects on and off for the
 * inventory screen, for one model per single item, and for three pick-up notices. Its public
 * methods are reached by name, as the example's send command does through SendMessage. The
 * counters change by one, or by a given amount for teeth and feathers, with no lower bound, so a
 * count can drop below zero. Start zeroes every count and marks the screen closed. Showing a
 * notice restarts one 3-second timer, which then hides all three notices.
 */
using UnityEngine;

/// <summary>
/// The player's counts of carried items, the inventory screen, the inventory models of the items
/// owned one of a kind, and the pick-up notices.
/// </summary>
public class PlayerInventory : MonoBehaviour
{
	public static int Arrows;
	public static int Sticks;
	public static int Rocks;
	public static int Molotovs;
	public static int Heads;
	public static int Arms;
	public static int Legs;
	public static int Fish;
	public static int LizardBodies;
	public static int RabbitBodies;
	public static int Booze;
	public static int Teeth;
	public static int Feathers;
	public static int Cloth;
	/// <summary>
	/// Mirrors whether the Inventory object is shown; Open and Close always set both together.
	/// </summary>
	public static bool InventoryOpen;

	public bool HasPedometer;
	public GameObject Inventory;

	public GameObject Inv_AxeModel;
	public GameObject Inv_AxeRustyModel;
	public GameObject Inv_AxeCraftedModel;
	public GameObject Inv_PlaneAxeModel;
	public GameObject Inv_BowModel;
	public GameObject Inv_FlareGunModel;
	public GameObject Inv_SpearModel;
	public GameObject Inv_StickUpgradedModel;
	public GameObject Inv_PlasticTorchModel;

	public GameObject LogLogs;
	public GameObject LogRock;
	public GameObject LogSticks;

	/// <summary>
	/// The counts are static, so Start clears what a previous session left, as PlayerItems does.
	/// </summary>
	void Start()
	{
		// Runs in the first frame in which this object is active, after which the counts start
		// from zero.
		Arrows = 0;
		Sticks = 0;
		Rocks = 0;
		Molotovs = 0;
		Heads = 0;
		Arms = 0;
		Legs = 0;
		Fish = 0;
		LizardBodies = 0;
		RabbitBodies = 0;
		Booze = 0;
		Teeth = 0;
		Feathers = 0;
		Cloth = 0;
		InventoryOpen = false;
	}

	public void Open()
	{
		Inventory.SetActive(true);
		InventoryOpen = true;
	}

	public void Close()
	{
		Inventory.SetActive(false);
		InventoryOpen = false;
	}

	public void AddStick() { Sticks++; }
	public void AddRock() { Rocks++; }
	public void AddHead() { Heads++; }
	public void AddArm() { Arms++; }
	public void AddLeg() { Legs++; }
	public void GotFish() { Fish++; }
	public void GotLizardBody() { LizardBodies++; }
	public void GotRabbitBody() { RabbitBodies++; }
	public void GotBooze() { Booze++; }

	public void UsedArrow() { Arrows--; }
	public void UsedStickInventory() { Sticks--; }
	public void UsedRockInventory() { Rocks--; }
	public void UsedHeadInventory() { Heads--; }
	public void UsedArmInventory() { Arms--; }
	public void UsedLegInventory() { Legs--; }
	public void UsedCloth() { Cloth--; }
	public void TookMolotov() { Molotovs--; }
	/// <summary>
	/// Subtracts the whole amount at once: with Teeth at 5, UsedTeeth(2) leaves 3.
	/// </summary>
	public void UsedTeeth(int amount) { Teeth -= amount; }
	public void UsedFeathers(int amount) { Feathers -= amount; }

	public void AddAxe() { Inv_AxeModel.SetActive(true); }
	/// <summary>
	/// Does the same as AddAxe; both names only show the axe model.
	/// </summary>
	public void AddAxeInv() { Inv_AxeModel.SetActive(true); }
	public void TookAxeInv() { Inv_AxeModel.SetActive(false); }
	public void AddAxeRusty() { Inv_AxeRustyModel.SetActive(true); }
	public void AddAxeRustyInv() { Inv_AxeRustyModel.SetActive(true); }
	public void TookAxeRustyInv() { Inv_AxeRustyModel.SetActive(false); }
	public void AddBow() { Inv_BowModel.SetActive(true); }
	public void AddBowInv() { Inv_BowModel.SetActive(true); }
	public void TookBowInv() { Inv_BowModel.SetActive(false); }
	public void AddFlareGun() { Inv_FlareGunModel.SetActive(true); }
	public void DroppedHeldFlareGun() { Inv_FlareGunModel.SetActive(false); }
	public void AddAxeCrafted() { Inv_AxeCraftedModel.SetActive(true); }
	public void AddSpear() { Inv_SpearModel.SetActive(true); }
	public void AddPlaneAxe() { Inv_PlaneAxeModel.SetActive(true); }
	public void AddStickUpgraded() { Inv_StickUpgradedModel.SetActive(true); }
	public void AddPlasticTorch() { Inv_PlasticTorchModel.SetActive(true); }

	public void ShowLogLogs() { ShowLog(LogLogs); }
	public void ShowLogRock() { ShowLog(LogRock); }
	public void ShowLogSticks() { ShowLog(LogSticks); }

	/// <summary>
	/// A pick-up notice stays up for 3 seconds.
	/// </summary>
	void ShowLog(GameObject notice)
	{
		notice.SetActive(true);
		// Cancelling first keeps a single timer. A notice at 0 s and another at 2 s are both
		// hidden at 5 s.
		CancelInvoke("HideLogs");
		Invoke("HideLogs", 3f);
	}

	void HideLogs()
	{
		// Hides all three notices, not just the one that started the timer.
		LogLogs.SetActive(false);
		LogRock.SetActive(false);
		LogSticks.SetActive(false);
	}
}
