/*
 * Runs everything the first-person player holds in either hand. Each holdable item is a child
 * GameObject switched on or off, paired with Animator bools that pick the arm pose. Update reads
 * input every frame to pause, open the inventory or pedometer, toggle the left-hand light, drop,
 * block, draw the bow, throw or swing. The Got, Equip, Hold and Craft methods call CheckActive
 * first to empty the right hand, then set CurrentWeapon and the pose flags; attacks go out as
 * named events to the PlayMaker FSM held in pm. Stashing an axe records it in OldWeapon, and after
 * a drop or use CheckOldWeapon re-equips it while the inventory still shows it. Invoke and
 * InvokeRepeating call methods by their string names, so renaming those methods stops the timers.
 */
using UnityEngine;
using PathologicalGames;

[DoNotSerializePublic]
public class PlayerItems : MonoBehaviour 
{

	/// <summary>
	/// The player's Animator, found in children; its bools select the held-item pose, and layer 1's
	/// state tag is checked before a bow shot is released.
	/// </summary>
	private Animator animator;
	/// <summary>
	/// Animator on the held bow; its drawBool and bowFireBool are set alongside the player
	/// animator's drawBowBool and bowFireBool.
	/// </summary>
	private Animator bowAnimator;
	/// <summary>
	/// PlayMaker FSM taken from Setup.pmControl in Start; it receives attack, block and throw
	/// events and holds the seating variables used by SitOnBench.
	/// </summary>
	private PlayMakerFSM pm;
	private FirstPersonCharacter FPC;
	private playerScriptSetup Setup;
	public GameObject DropButton;
	private SimpleMouseRotator camRotator;
	private SimpleMouseRotator mainRotator;
	/// <summary>
	/// The FSM's "seatedBool", cached in Start; SitOnBench reads it to choose between sitting down
	/// and standing up.
	/// </summary>
	private HutongGames.PlayMaker.FsmBool fsmSittingBool;

	/// <summary>
	/// Not marked for serialization, unlike the flags below; set true by GotRabbit and false by
	/// GotRabbitDead.
	/// </summary>
	public static bool RabbitIsAlive;
	/// <summary>
	/// Static, so every script reads the same values; Start sets each of these flags back to false
	/// when the component starts.
	/// </summary>
	[SerializeThis()]public static bool HasRabbit;
	[SerializeThis()]public static bool HasLog;
	[SerializeThis()]public static bool HasStick;
	[SerializeThis()]public static bool StickUpgrade;
	[SerializeThis()]public static bool HasRock;
	[SerializeThis()]public static bool HasFish;
	[SerializeThis()]public static bool HasLizardBody;
	[SerializeThis()]public static bool HasRabbitBody;
	[SerializeThis()]public static bool HasHead;
	[SerializeThis()]public static bool HasLeg;
	[SerializeThis()]public static bool HasArm;

	/// <summary>
	/// True while no left-hand light is on; the Lighter button uses it to choose between
	/// TurnOnLastLight and TurnOffLastLight.
	/// </summary>
	private bool LightOff = true;
	/// <summary>
	/// Set by InCave and cleared by NotInCave; FinishLightingFire leaves the lighter out while it
	/// is true.
	/// </summary>
	private bool InDark;
	/// <summary>
	/// True only while the plastic torch is lit in hand, and only then does BatteryCharge drain.
	/// </summary>
	private bool TorchOn;
	/// <summary>
	/// Drains 0.2 per second while TorchOn, so a full charge of 100 lasts 500 seconds of use;
	/// ChargeTorch sets it back to 100.
	/// </summary>
	public float BatteryCharge = 100f;

	public bool onBench;

	private PlayerSfx Sfx;
	private PlayerStats Stats;
	private PlayerTuts Tuts;
	private PlayerInventory Inv;
	private ParticleScaler FlameSize;

	public GameObject Pedometer;
	public GameObject PedometerCam;

	public GameObject PauseMenu;

	public GameObject Book;
	public GameObject AxePlaneHeld;
	private bool HasAxePlane;

	public GameObject HeadHeld;
	public GameObject Head;
	public GameObject ArmHeld;
	public GameObject Arm;
	public GameObject LegHeld;
	public GameObject Leg;

	public GameObject Bow;
	public GameObject BowHeld;
	public GameObject Arrow;
	/// <summary>
	/// Grows by 2000 per second while ChargeArrow is set; ShootArrow caps it at 10000, so drawing
	/// longer than 5 seconds adds no power.
	/// </summary>
	private float ArrowForce;
	private bool ChargeArrow;
	public GameObject ArrowHeld;
	public GameObject ArrowAnimated;

	public GameObject RabbitGuide;
	public GameObject WalkManHeld;

	public GameObject BombTimed;
	public GameObject BombTimedHeld;
	public GameObject BombSticky;
	public GameObject BombStickyHeld;

	public GameObject ClubHeld;
	public GameObject Club;

	public GameObject MolotovHeld;
	public GameObject Molotov;

	public GameObject StickHeld;
	public Transform Stick;

	public GameObject StickHeldUpgraded;
	public weaponInfo UpgradeStickStats;

	public GameObject TeethUpgrade;
	public GameObject FeathersUpgrade;

	public GameObject FishHeld;
	public GameObject FishSpawn;
	public GameObject LizardBodyHeld;
	public GameObject LizardSpawn;
	public GameObject RabbitBodyHeld;
	public GameObject RabbitSpawn;

	public GameObject SpearHeld;
	public GameObject Spear;

	public GameObject Flare;
	public Light FlareLight;
	public GameObject FlareDead;
	public GameObject FlareHeld;
	/// <summary>
	/// Set by FlareDrain 45 seconds after TookFlare; while it is true Update shrinks
	/// FlareLight.range until FlareOut runs.
	/// </summary>
	private bool FlareFade;
	public GameObject FlareGun;
	public GameObject ShotFlare;
	public GameObject FlareGunHeld;
	/// <summary>
	/// Flare gun ammo: GotFlareGun adds 5, ShootFlare spends 1, and Fire1 fires only while it is
	/// above zero.
	/// </summary>
	private int Flares;
	public GameObject FlarePos; //location of flare.

	public GameObject TennisBall;
	public GameObject TennisBallHeld;

	public GameObject PlasticTorchHeld;
	public Light PlasticTorchLight;

	public Color TorchBaseColor;
	public Color TorchBloodyColor;

	public GameObject LighterHeld;
	public GameObject LighterFlame;

	public GameObject SmallRockHeld;
	public GameObject SmallRock;

	public GameObject FireStickHeld;
	public GameObject FireStick;
	public GameObject FireStickFlame;
	/// <summary>
	/// Fire stick fuel, 100 when picked up; DrainTorchFuel takes 1 per tick, or 2 while
	/// Clock.Raining is set.
	/// </summary>
	private float StickFlameFuel;
	private ParticleScaler StickFlameScale;

	public GameObject AxeHeld;
	public GameObject Axe;
	public GameObject AxeRustyHeld;
	public GameObject AxeRusty;
	public GameObject AxeCraftedHeld;
	public GameObject AxeCrafted;

	public GameObject RockHeld;
	public Transform Rock;

	public GameObject RabbitAlive;
	public GameObject RabbitDead;

	public GameObject Log;
	public GameObject LogHeld1;
	public GameObject LogHeld2;
	public GameObject LogHeld3;

	public GameObject EmptyWeapon;
	/// <summary>
	/// Copied from CurrentWeapon by the three axe stash methods; CheckOldWeapon compares it against
	/// each re-equippable item.
	/// </summary>
	private GameObject OldWeapon;
	/// <summary>
	/// The last left-hand light used, LighterHeld or PlasticTorchHeld; TurnOnLastLight relights
	/// that one.
	/// </summary>
	private GameObject CurrentLight;
	/// <summary>
	/// The item in the right hand, with EmptyWeapon meaning empty; the Got methods for rock, stick,
	/// leg, head, arm, tennis ball and small rock only hold their item when this equals
	/// EmptyWeapon.
	/// </summary>
	private GameObject CurrentWeapon;
	/// <summary>
	/// Stays false until InitLighterTut runs, 60 seconds after Start, so the darkness lighter hint
	/// cannot appear earlier.
	/// </summary>
	private bool CanShowLighter;
	/// <summary>
	/// Cleared the first time the darkness hint is shown, so Update shows that hint only once.
	/// </summary>
	private bool ShouldShowLighter = true;
	private bool ShouldShowLighterCave;
	/// <summary>
	/// Count of logs carried, at most two in hand; GotLog raises it, and the log drops and UsedWood
	/// lower it, clearing logHeld when it reaches zero.
	/// </summary>
	[SerializeThis()]public static int Logs;
	private bool DontShowDrop;
	private bool AxeTutShown;

	/// <summary>
	/// Set while a delayed throw is pending and cleared by the matching Real throw method, so extra
	/// Fire1 presses during the 0.38 or 0.5 second delay queue no second throw.
	/// </summary>
	private bool Throwing;

	private bool ReadPM;

	private int attackHash;

	void Start () 
	{
		// Hashed once here so the bow release check can compare it with the layer state's tagHash.
		attackHash = Animator.StringToHash("attacking");
		// The camera's rotator and the player's own rotator; SitOnBench disables the second and
		// changes the first's rotationRange.
		camRotator = GameObject.FindWithTag("MainCamera").GetComponent<SimpleMouseRotator>();
		mainRotator = transform.GetComponent<SimpleMouseRotator>();
		RabbitIsAlive = false;
		HasRabbit = false;
		HasLog = false;
		HasStick = false;
		StickUpgrade = false;
		HasRock = false;
		HasFish = false;
		HasLizardBody = false;
		HasRabbitBody = false;
		HasHead = false;
		HasLeg = false;
		HasArm = false;
		Logs = 0;
		Sfx = gameObject.GetComponent<PlayerSfx>();
		Stats = gameObject.GetComponent<PlayerStats>();
		Inv = gameObject.GetComponent<PlayerInventory>();
		FPC = gameObject.GetComponent<FirstPersonCharacter>();
		Tuts = gameObject.GetComponent<PlayerTuts>();
		StickFlameScale = FireStickFlame.GetComponent<ParticleScaler>();
		// Both start on EmptyWeapon, so the comparisons with EmptyWeapon treat the player as
		// empty-handed from the first frame.
		OldWeapon = EmptyWeapon;
		CurrentWeapon = EmptyWeapon;
		// The lighter is the light that the first Lighter press turns on.
		CurrentLight = LighterHeld;
		animator = gameObject.GetComponentInChildren<Animator>();
		bowAnimator = BowHeld.GetComponent<Animator>();
		Setup = gameObject.GetComponentInChildren<playerScriptSetup>();

		// Starts the 60-second wait before the darkness lighter hint is allowed.
		Invoke("InitLighterTut", 60f);

		// Setup must be found among the children with pmControl set, or these lines fail with a
		// NullReferenceException.
		pm = Setup.pmControl;
		fsmSittingBool = pm.FsmVariables.GetFsmBool("seatedBool");
	}

	/// <summary>
	/// Hides the drop button even while a log is held; Update applies the flag on the next frame.
	/// </summary>
	void StopShowDrop()
	{
		DontShowDrop = true;
	}

	void ShowShowDrop()
	{
		DontShowDrop = false;
	}
	
	void Update () 
	{ 
		// Shows the nocked arrow only while arrows remain, checked every frame the bow is out.
		if(BowHeld.activeSelf)
		{
			if(PlayerInventory.Arrows > 0)
			{
				ArrowHeld.SetActive(true);
			}
			else
			{
				ArrowHeld.SetActive(false);
			}
		}

		// P opens the pedometer only when it is owned and the bow is not drawn; a second P closes
		// it.
		if(Input.GetKeyDown(KeyCode.P) && !Pedometer.activeSelf && Inv.HasPedometer)
		{
			if(!animator.GetBool("drawBowBool"))
			{
				OpenPedometer();
			}
		}
		else if(Input.GetKeyDown(KeyCode.P) && Pedometer.activeSelf)
		{
			ClosePedometer();
		}

		// The drop button follows the first log slot, so it shows while at least one log is
		// carried and not suppressed.
		if(LogHeld1.activeSelf && !DontShowDrop)
		{
			DropButton.SetActive(true);
		}
		else
		{
			DropButton.SetActive(false);
		}

		// In a cave the lighter hint is requested every frame that no light is held; the darkness
		// hint below fires once, and only after the 60-second delay.
		if(Clock.InCave && !LighterHeld.activeSelf && !PlasticTorchHeld.activeSelf)
		{
			Tuts.ShowLighter();
		}

		if(Clock.Dark && !LighterHeld.activeSelf && !PlasticTorchHeld.activeSelf && CanShowLighter && ShouldShowLighter)
		{
			Tuts.ShowLighter();
			ShouldShowLighter = false;
		}

		// The flare grows by 10 range per second up to 50, about 5 seconds from zero; once fading
		// it loses 5 per second, so 50 reaches 1 in about 9.8 seconds and FlareOut runs.
		if(FlareHeld.activeSelf && FlareLight.range < 50f && !FlareFade)
		{
			FlareLight.range += 10f * Time.deltaTime;
		}
		if(FlareHeld.activeSelf && FlareFade)
		{
			FlareLight.range -= 5f * Time.deltaTime;
			if(FlareLight.range <= 1f)
			{
				FlareOut();
			}
		}

		// Pausing sets timeScale to 0, which makes Time.deltaTime zero, so the battery drain and
		// flare range changes stop until the menu closes and timeScale returns to 1.
		if(Input.GetKeyDown(KeyCode.Escape) && !PauseMenu.activeSelf && !PlayerInventory.InventoryOpen && !Book.activeSelf)
		{
			FPC.LockView();
			SendMessage("CloseBuildMode");
					PauseMenu.SetActive(true);
					Time.timeScale = 0f;
				}
				else if(Input.GetKeyDown(KeyCode.Escape) && PauseMenu.activeSelf)
				{
			FPC.UnLockView();
					PauseMenu.SetActive(false);
					Time.timeScale = 1f; 
				}

		// Intensity ladder: above 50 it is fixed at 0.45, from 20 to 50 it keeps its last value,
		// and below 20 it is rerolled every frame so the light flickers. At charge 8 both the
		// under-20 and under-10 calls run, and the later one wins, giving 0.1 to 0.3.
		if(TorchOn)
		{
			BatteryCharge -= 0.2f * Time.deltaTime;
		}
		if(BatteryCharge > 50f)
		{
			PlasticTorchLight.intensity = 0.45f;
		}

		if(BatteryCharge < 20f)
		{
			TorchLowerLight();
		}

		if(BatteryCharge < 10f)
		{
			TorchLowerLightMore();
		}

		if(BatteryCharge < 5f)
		{
			TorchLowerLightEvenMore();
		}

		// Stashing clears TorchOn, which stops the drain, so the charge ends at or just below zero
		// and TurnOnLastLight then picks the lighter.
		if(BatteryCharge <= 0 && TorchOn)
		{
			StashPlasticTorch();
		}

		// Opening locks the view and closes the book; the Inventory button or Esc closes the
		// inventory again.
		if(Input.GetButtonDown("Inventory") && !PlayerInventory.InventoryOpen)
		{
			FPC.LockView();
			Sfx.PlayOpenInventory();
			Inv.Open();
			SendMessage("CloseBookForInventory");
			Tuts.CloseInventoryTutorial();
		}
		else if(Input.GetButtonDown("Inventory") && PlayerInventory.InventoryOpen || Input.GetButtonDown("Esc") && PlayerInventory.InventoryOpen)
		{
			FPC.UnLockView();
			Sfx.PlayCloseInventory();
			Inv.Inventory.tag = "closed";
			Inv.Close();
		}

		// This block is skipped only when the inventory is open and the book is showing together,
		// so the AltFire and Fire1 checks below repeat their own inventory, book and pause tests.
		if(!PlayerInventory.InventoryOpen || !Book.activeSelf)
		{
			// The light can be turned on only while the bow is not drawn; turning it off is always
			// allowed.
			if(Input.GetButtonDown("Lighter") && LightOff)
			{
				if(!animator.GetBool("drawBowBool"))
				{
					TurnOnLastLight();
				}
			}
			else if(Input.GetButtonDown("Lighter") && !LightOff)
			{
				TurnOffLastLight();
			}

			// Only the first held item is dropped, so a weapon that its drop brings back stays in
			// hand. LogHeld2 is checked before LogHeld1 so one press drops both logs, with the
			// second slot emptied first.
			if(Input.GetButtonDown("Drop"))
			{
				if(RabbitBodyHeld.activeSelf)
				{
					DropRabbit();
				}
				else if(LizardBodyHeld.activeSelf)
				{
					DropLizard();
				}
				else if(FishHeld.activeSelf)
				{
					DropFish();
				}
				else if(StickHeld.activeSelf)
				{
					DropStick();
				}
				else if(HeadHeld.activeSelf)
				{
					DropHead();
				}
				else if(ArmHeld.activeSelf)
				{
					DropArm();
				}
				else if(LegHeld.activeSelf)
				{
					DropLeg();
				}
				else if(FireStickHeld.activeSelf)
				{
					DropFireStick();
				}
				else if(ClubHeld.activeSelf)
				{
					DropClub();
				}
				else if(AxeHeld.activeSelf)
				{
					DropAxe();
				}
				else if(AxeRustyHeld.activeSelf)
				{
					DropAxeRusty();
				}
				else if(AxeCraftedHeld.activeSelf)
				{
					DropAxeCrafted();
				}
				else if(RockHeld.activeSelf)
				{
					DropRock();
				}
				else if(SpearHeld.activeSelf)
				{
					DropSpear();
				}
				else if(FlareGunHeld.activeSelf)
				{
					DropFlareGun();
				}
				else if(MolotovHeld.activeSelf)
				{
					DropMolotov();
				}
				else if(TennisBallHeld.activeSelf)
				{
					DropTennisBall();
				}
				else if(BowHeld.activeSelf)
				{
					DropBow();
				}
				if(LogHeld2.activeSelf)
				{
					DropLog2();
				}
				if(LogHeld1.activeSelf)
				{
					DropLog1();
				}
			}

			// AltFire on the bow cancels the draw and throws away the charge; melee items send
			// stickBlock, and the spear raises instead.
			if(Input.GetButtonDown("AltFire") && !PlayerInventory.InventoryOpen && !Book.activeSelf && !PauseMenu.activeSelf)
			{
				if(BowHeld.activeSelf)
				{
					animator.SetBool("drawBowBool",false);
					bowAnimator.SetBool("drawBool", false);
					bowAnimator.SetBool("bowFireBool",false);
					animator.SetBool("bowFireBool",false);
					ChargeArrow = false;
					ArrowForce = 0f;
				}

				if(StickHeld.activeSelf)
				{
					blockAttack();
				}

				if(ArmHeld.activeSelf)
				{
					blockAttack();
				}

				if(LegHeld.activeSelf)
				{
					blockAttack();
				}

				if(ClubHeld.activeSelf)
				{
					blockAttack();
				}

				if(AxeHeld.activeSelf)
				{
					blockAttack();
				}
				if(AxeRustyHeld.activeSelf)
				{
					blockAttack();
				}
				if(AxePlaneHeld.activeSelf)
				{
					blockAttack();
				}

				if(SpearHeld.activeSelf)
				{
					animator.SetBool("spearRaiseBool",true);
				}
			}

			// Releasing AltFire lifts the block. The unconditional release check further down
			// sends resetBlock again for the stick, club, axe and plane axe, so those can get it
			// twice in one frame.
			if(Input.GetButtonUp("AltFire") && !PlayerInventory.InventoryOpen && !Book.activeSelf)
			{
				if(StickHeld.activeSelf)
				{
					resetBlockAttack();
				}

				if(LegHeld.activeSelf)
				{
					resetBlockAttack();
				}

				if(ArmHeld.activeSelf)
				{
					resetBlockAttack();
				}

				if(ClubHeld.activeSelf)
				{
					resetBlockAttack();
				}

				if(AxeHeld.activeSelf)
				{
					resetBlockAttack();
				}
				if(AxeRustyHeld.activeSelf)
				{
					resetBlockAttack();
				}
				if(AxePlaneHeld.activeSelf)
				{
					resetBlockAttack();
				}

				if(SpearHeld.activeSelf)
				{
					animator.SetBool("spearRaiseBool",false);
				}
			}

			// At 2000 per second the charge passes 64000 after 32 seconds and stops growing there.
			if(ChargeArrow)
			{
				ArrowForce += 2000f * Time.deltaTime;
				if(ArrowForce > 64000f)
				{
					ChargeArrow = false;

				}
			}

			// Each held item is tested on its own rather than with else-if; only the items that
			// are active respond to the press.
			if (Input.GetButtonDown("Fire1") && !PlayerInventory.InventoryOpen && !Book.activeSelf && !PauseMenu.activeSelf)
			{
				// Drawing starts from zero charge and clears the left hand of the light, the
				// pedometer and the cassette player.
				if(BowHeld.activeSelf)
				{
					ArrowForce = 0f;
					ChargeArrow = true;
					animator.SetBool("drawBowBool",true);
					bowAnimator.SetBool("drawBool", true);
					bowAnimator.SetBool("bowFireBool",false);
					animator.SetBool("bowFireBool",false);
					TurnOffLastLight();
					ClosePedometer();
					CloseWalkMan();
					animator.SetBool("checkArms", false);
					animator.SetBool("onHand", false);
				}
				
				if(MolotovHeld.activeSelf)
				{
					ThrowMolotov();
				}
				
				if(FlareHeld.activeSelf)
				{
					ThrowFlare();
				}
				
				if(BombTimedHeld.activeSelf)
				{
					ThrowBombTimed();
				}
				
				if(BombStickyHeld.activeSelf)
				{
					ThrowBombSticky();
				}
				
				// The flare gun fires only while Flares is above zero; an empty gun ignores the
				// press.
				if(FlareGunHeld.activeSelf && Flares > 0)
				{
					ShootFlare();
				}

				if(AxePlaneHeld.activeSelf)
				{
					AxeAttack();
				}

				if(StickHeld.activeSelf)
				{
					StickAttack();
				}

				if(ArmHeld.activeSelf)
				{
					StickAttack();
				}

				if(LegHeld.activeSelf)
				{
					StickAttack();
				}

				if(StickHeldUpgraded.activeSelf)
				{
					StickAttack();
				}

				if(SpearHeld.activeSelf)
				{
					SpearAttack();
				}
				
				if(ClubHeld.activeSelf)
				{
					ClubAttack();
				}
				
				if(FireStickHeld.activeSelf)
				{
					FireStickAttack();
				}
				
				if(RockHeld.activeSelf)
				{
					RockAttack();
				}

				if(HeadHeld.activeSelf)
				{
					RockAttack();
				}
				
				if(AxeHeld.activeSelf)
				{
					AxeAttack();
				}
				
				if(AxeRustyHeld.activeSelf)
				{
					AxeAttack();
				}
				
				if(AxeCraftedHeld.activeSelf)
				{
					AxeAttack();
				}
				
				// The FSM event goes out on the press, and the ball itself leaves 0.38 seconds
				// later through ThrowTennisBall.
				if(TennisBallHeld.activeSelf)
				{
					pm.SendEvent("ballAttack");
					ThrowTennisBall();
				}

				if(SmallRockHeld.activeSelf)
				{
					pm.SendEvent("ballAttack");
					ThrowSmallRock();
				}
			}

			if(Input.GetButtonUp("Fire1") && !PlayerInventory.InventoryOpen && !Book.activeSelf && !PauseMenu.activeSelf)
			{
				ChargeArrow = false;
				// The arrow leaves only if layer 1's current state is tagged "attacking" and the
				// draw is still set; a release at any other time cancels the draw and drops the
				// charge.
				if(BowHeld.activeSelf && animator.GetCurrentAnimatorStateInfo(1).tagHash == attackHash && animator.GetBool("drawBowBool"))
				{
					animator.SetBool("bowFireBool", true);
					bowAnimator.SetBool("bowFireBool",true);
					animator.SetBool("drawBowBool",false);
					bowAnimator.SetBool("drawBool", false);
					if(PlayerInventory.Arrows > 0)
					{
						ShootArrow();
					}
					// The snap sound plays on every valid release, even when no arrow is left to
					// shoot.
					Sfx.PlayBowSnap();

					ArrowAnimated.SetActive(false);
				}
				else
				{
					animator.SetBool("drawBowBool",false);
					bowAnimator.SetBool("drawBool", false);
					animator.SetBool("bowFireBool",false);
					bowAnimator.SetBool("bowFireBool",false);
					ChargeArrow = false;
					ArrowForce = 0f;
				}
			}

			if(Input.GetButtonUp("AltFire"))
			{
				if(StickHeld.activeSelf)
				{
					resetBlockAttack();
				}

				if(ClubHeld.activeSelf)
				{
					resetBlockAttack();
				}

				if(AxeHeld.activeSelf)
				{
					resetBlockAttack();
				}

				if(SpearHeld.activeSelf)
				{
					resetBlockAttack();
				}
				if(AxePlaneHeld.activeSelf)
				{
					resetBlockAttack();
				}
			}
		}
	}

	/// <summary>
	/// Spawns the projectile at the nocked arrow and pushes it along that arrow's local up axis. A
	/// 3-second draw gives 6000 force; an 8-second draw gives 16000, which is capped to 10000.
	/// </summary>
	public void ShootArrow()
	{
		GameObject newArrow = Instantiate(Arrow,ArrowHeld.transform.position,ArrowHeld.transform.rotation) as GameObject;
		if(ArrowForce > 10000f)
		{
			ArrowForce = 10000f;
		}
		newArrow.rigidbody.AddForce(ArrowHeld.transform.up * ArrowForce);
		// Update already requires arrows before calling, and this repeat check keeps other callers
		// from spending an arrow that isn't there.
		if(PlayerInventory.Arrows > 0)
		{
			Inv.UsedArrow();
		}

		ArrowForce = 0f;
	}

	/// <summary>
	/// The pedometer uses the left hand, so the lighter, torch and cassette player are put away
	/// first.
	/// </summary>
	public void OpenPedometer()
	{
		CheckActiveLeftHand();
		PedometerCam.SetActive(true);
		Pedometer.SetActive(true);
		animator.SetBool("pedHeld",true);
	}
	
	public void ClosePedometer()
	{
		PedometerCam.SetActive(false);
		Pedometer.SetActive(false);
		animator.SetBool("pedHeld",false);
	}

	void InitLighterTut()
	{
		CanShowLighter = true;
	}

	/// <summary>
	/// Used when the inventory is closed from elsewhere: it restores mouse look and plays the close
	/// sound, leaving the inventory itself untouched.
	/// </summary>
	public void ClosedInventory()
	{
		FPC.UnLockView();
		Sfx.PlayCloseInventory();
	}

	/// <summary>
	/// Update calls this every frame while charge is below 20, so the value is rerolled each frame
	/// and the light flickers.
	/// </summary>
	void TorchLowerLight()
	{
		PlasticTorchLight.intensity = Random.Range(0.4f,0.3f);
	}

	void TorchLowerLightMore()
	{
		PlasticTorchLight.intensity = Random.Range(0.3f,0.1f);
	}

	void TorchLowerLightEvenMore()
	{
		PlasticTorchLight.intensity = Random.Range(0.01f,0.03f);
	}

	public void GotPM()
	{
	}

	public void ClosePM()
	{
	}

	void Read() 
	{ 
	}

	/// <summary>
	/// Reactivates whatever CurrentWeapon points to, so the craft methods that call it first give
	/// CheckActive a visible item to stash or drop.
	/// </summary>
	void PreviousWeapon()
	{
		CurrentWeapon.SetActive(true);
	}

	/// <summary>
	/// The torch is relit only if it was the last light used and still has charge; otherwise the
	/// lighter comes on.
	/// </summary>
	void TurnOnLastLight()
	{
		LightOff = false;
		if(CurrentLight == PlasticTorchHeld && BatteryCharge > 0)
		{
			GotPlasticTorch();
		}
		else
		{
			TurnLighterOn();
		}
	}

	/// <summary>
	/// Adds val to stamina, so a negative val takes stamina away.
	/// </summary>
	void setStamina(float val)
	{
		Stats.Stamina += val;
	}

	/// <summary>
	/// The blood tint applies only while the torch is in hand; CleanTorch resets the colour whether
	/// or not it is held.
	/// </summary>
	void BloodyTorch()
	{
		if(PlasticTorchHeld.activeSelf)
		{
			PlasticTorchLight.color = TorchBloodyColor;
		}
	}

	void CleanTorch()
	{
		PlasticTorchLight.color = TorchBaseColor;
	}

	/// <summary>
	/// LightOff becomes true even if no light was held, so the next Lighter press always tries to
	/// turn a light on.
	/// </summary>
	void TurnOffLastLight()
	{
		LightOff = true;
		if(LighterHeld.activeSelf)
		{
			StashLighter();
		}
		if(PlasticTorchHeld.activeSelf)
		{
			StashPlasticTorch();
		}
	}

	void KillRabbit()
	{
	}

	void InCave()
	{
		InDark = true;
	}

	void NotInCave()
	{
		InDark = false;
	}

	/// <summary>
	/// Club is later dropped into the world by CheckActive rather than stashed in the inventory.
	/// </summary>
	void GotClub()
	{
		CheckActive();
		CurrentWeapon = ClubHeld;
		animator.SetBool("stickHeld", true);
		ClubHeld.SetActive(true);
	}

	/// <summary>
	/// The hand is cleared at once and CurrentWeapon is set now, but the bottle appears 0.1 seconds
	/// later through GotMolotov.
	/// </summary>
	public void CraftMolotov()
	{
		CheckActive();
		CurrentWeapon = MolotovHeld;
		animator.SetBool("stickHeld",false);
		animator.SetBool("rockHeld",false);
		Invoke("GotMolotov", 0.1f);
	}

	void GotMolotov()
	{
		animator.SetBool("molotovHeld",true);
		MolotovHeld.SetActive(true);
	}

	/// <summary>
	/// Returns booze to the inventory and also spawns a molotov pickup from the "PickUps" pool at
	/// the hand.
	/// </summary>
	void DropMolotov()
	{
		Inv.GotBooze();
		MolotovHeld.SetActive(false);
		animator.SetBool("molotovHeld",false);
		CurrentWeapon = EmptyWeapon;
		PoolManager.Pools["PickUps"].Spawn(Molotov,MolotovHeld.transform.position,MolotovHeld.transform.rotation);
	}

	/// <summary>
	/// Starts the 45-second timer after which FlareDrain begins the fade.
	/// </summary>
	public void TookFlare()
	{
		CheckActive();
		CurrentWeapon = FlareHeld;
		animator.SetBool("flareHeld",true);
		FlareHeld.SetActive(true);
		Invoke("FlareDrain", 45f);
	}

	void FlareDrain()
	{
		FlareFade = true;
	}

	/// <summary>
	/// Leaves a spent flare object where the held one was; the light's range is left at its faded
	/// value.
	/// </summary>
	void FlareOut()
	{
		animator.SetBool("flareHeld",false);
		FlareFade = false;
		CurrentWeapon = EmptyWeapon;
		Instantiate(FlareDead,FlareHeld.transform.position,FlareHeld.transform.rotation);
		FlareHeld.SetActive(false);
	}

	void ThrowFlare()
	{
		if(!Throwing)
		{
			Throwing = true;
			Invoke("RealFlareThrow",0.38f);
		}
	}

	/// <summary>
	/// Throws along the camera's forward axis with a force and spin of 1500 to 1799 each, whole
	/// numbers from the int overload. Range goes back to 0 so the next flare grows from nothing,
	/// and the pending fade timer is cancelled so it cannot hit the next flare.
	/// </summary>
	void RealFlareThrow()
	{
		pm.SendEvent("ballAttack");
		GameObject newFlare = Instantiate(Flare,FlareHeld.transform.position,FlareHeld.transform.rotation) as GameObject;
		newFlare.rigidbody.AddForce(Camera.mainCamera.transform.forward * Random.Range(1500,1800));
		newFlare.rigidbody.AddTorque(Camera.mainCamera.transform.forward * Random.Range(1500,1800));
		CurrentWeapon = EmptyWeapon;
		FlareHeld.SetActive(false);
		animator.SetBool("flareHeld",false);
		FlareLight.range = 0f;
		FlareFade = false;
		CancelInvoke("FlareDrain");
		Throwing = false;
	}

	/// <summary>
	/// The shot's speed is 150 along the player body's forward axis, not the camera's, so vertical
	/// aim does not change it.
	/// </summary>
	void ShootFlare()
	{
		Flares--;
		GameObject newFlare = Instantiate(ShotFlare,FlarePos.transform.position,FlarePos.transform.rotation) as GameObject;
		newFlare.rigidbody.velocity = transform.TransformDirection (Vector3.forward * 150f);
		pm.SendEvent("flareAttack");
		Sfx.PlayShootFlareSfx();
	}

	/// <summary>
	/// Reports the swing to PlayerStats, then sends the FSM event; the arm, leg and upgraded stick
	/// share this method, and the club sends the same event.
	/// </summary>
	void StickAttack()
	{
		Stats.UsedStick();
		pm.SendEvent("stickAttack");
	}

	void SpearAttack()
	{
		Stats.UsedStick();
		pm.SendEvent("spearAttack");
	}

	void ClubAttack()
	{
		Stats.UsedStick();
		pm.SendEvent("stickAttack");
	}

	void stickShoveAttack()
	{
		pm.SendEvent("stickShove");
	}

	void blockAttack()
	{
		pm.SendEvent("stickBlock");
	}

	void resetBlockAttack()
	{
		pm.SendEvent("resetBlock");
	}

	/// <summary>
	/// Unlike the other swings, this sends the event without reporting to PlayerStats.
	/// </summary>
	void FireStickAttack()
	{
		pm.SendEvent("stickAttack");
	}

	/// <summary>
	/// Also used for the held head.
	/// </summary>
	void RockAttack()
	{
		Stats.UsedRock();
		pm.SendEvent("rockAttack");
	}

	void AxeAttack()
	{
		Stats.UsedAxe();
		pm.SendEvent("axeAttack");
	}

	/// <summary>
	/// The drop methods share one pattern: spawn a world copy at the hand, hide the held copy,
	/// clear its pose flag, empty the hand, then let CheckOldWeapon bring back a stashed weapon.
	/// </summary>
	public void DropHead()
	{
		Instantiate(Head,HeadHeld.transform.position,HeadHeld.transform.rotation);
		HeadHeld.SetActive(false);
		animator.SetBool("rockHeld", false);
		HasHead = false;
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	public void DropArm()
	{
		Instantiate(Arm,ArmHeld.transform.position,ArmHeld.transform.rotation);
		ArmHeld.SetActive(false);
		animator.SetBool("stickHeld", false);
		HasArm = false;
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	public void DropLeg()
	{
		Instantiate(Leg,LegHeld.transform.position,LegHeld.transform.rotation);
		LegHeld.SetActive(false);
		animator.SetBool("stickHeld", false);
		HasLeg = false;
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	/// <summary>
	/// The stick and rock come from the "PickUps" pool; the other drops create a new instance.
	/// </summary>
	public void DropStick()
	{
		PoolManager.Pools["PickUps"].Spawn(Stick,StickHeld.transform.position,StickHeld.transform.rotation);
		StickHeld.SetActive(false);
		animator.SetBool("stickHeld", false);
		HasStick = false;
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	public void DropSpear()
	{
		Instantiate(Spear,SpearHeld.transform.position,SpearHeld.transform.rotation);
		SpearHeld.SetActive(false);
		animator.SetBool("spearHeld", false);
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	/// <summary>
	/// The inventory is told the bow left before CheckOldWeapon runs.
	/// </summary>
	public void DropBow()
	{
		Instantiate(Bow,BowHeld.transform.position,BowHeld.transform.rotation);
		BowHeld.SetActive(false);
		animator.SetBool("bowHeld", false);
		CurrentWeapon = EmptyWeapon;
		Inv.TookBowInv();
		CheckOldWeapon();
	}
	
	void DropClub()
	{
		Instantiate(Club,ClubHeld.transform.position,ClubHeld.transform.rotation);
		ClubHeld.SetActive(false);
		animator.SetBool("stickHeld", false);
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}
	
	public void DropAxe()
	{
		Inv.TookAxeInv();
		Instantiate(Axe,AxeHeld.transform.position,AxeHeld.transform.rotation);
		AxeHeld.SetActive(false);
		animator.SetBool("axeHeld", false);
		animator.SetBool("stickHeld", false);
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}
	
	public void DropAxeRusty()
	{
		Inv.TookAxeRustyInv();
		Instantiate(AxeRusty,AxeRustyHeld.transform.position,AxeRustyHeld.transform.rotation);
		AxeRustyHeld.SetActive(false);
		animator.SetBool("axeHeld", false);
		animator.SetBool("stickHeld", false);
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}
	
	public void DropAxeCrafted()
	{
		Instantiate(AxeCrafted,AxeCraftedHeld.transform.position,AxeCraftedHeld.transform.rotation);
		AxeCraftedHeld.SetActive(false);
		animator.SetBool("axeHeld", false);
		animator.SetBool("stickHeld", false);
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}
	
	/// <summary>
	/// Takes one stick and one rock, from the inventory when it has any and otherwise from the
	/// hand, then equips the crafted axe.
	/// </summary>
	void CraftAxe()
	{
		PreviousWeapon();
		UsedStick();
		UsedRock();
		CheckActive();
		CurrentWeapon = AxeCraftedHeld;
		Sfx.PlayTwinkle();
		AxeCraftedHeld.SetActive(true);
		animator.SetBool("axeHeld", true);
		animator.SetBool("stickHeld", true);
	}

	/// <summary>
	/// Shares the molotov pose; the held bomb appears 0.1 seconds later through GotTimedBomb.
	/// </summary>
	public void CraftBombTimed()
	{
		CheckActive();
		animator.SetBool("stickHeld", false);
		Invoke("GotTimedBomb",0.1f);
	}

	/// <summary>
	/// Leaves the hand as it is and shows the sticky bomb 0.5 seconds later.
	/// </summary>
	void CraftBombSticky()
	{
		Invoke("GotStickyBomb",0.5f);
	}

	void GotTimedBomb()
	{
		animator.SetBool("molotovHeld",true);
		BombTimedHeld.SetActive(true);
	}

	void GotStickyBomb()
	{
		animator.SetBool("stickHeld", false);
		animator.SetBool("molotovHeld",true);
		BombStickyHeld.SetActive(true);
	}

	/// <summary>
	/// With two logs, one Drop press runs DropLog2 and then this: Logs goes 2 to 1 to 0, and
	/// logHeld is cleared on the second step.
	/// </summary>
	void DropLog1()
	{
		Instantiate(Log,LogHeld1.transform.position,LogHeld1.transform.rotation);
		LogHeld1.SetActive(false);
		HasLog = false;
		CheckOldWeapon();
		Logs--;
		if(Logs == 0)
		{
			animator.SetBool("logHeld", false);
		}
	}
	
	void DropLog2()
	{
		Instantiate(Log,LogHeld2.transform.position,LogHeld2.transform.rotation);
		LogHeld2.SetActive(false);
		Logs--;
		if(Logs == 0)
		{
			animator.SetBool("logHeld", false);
		}
	}

	public void DropRock()
	{
		PoolManager.Pools["PickUps"].Spawn(Rock, RockHeld.transform.position, RockHeld.transform.rotation);
		animator.SetBool("rockHeld",false);
		RockHeld.SetActive(false);
		HasRock = false;
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	/// <summary>
	/// Stops the fuel timer and refills fuel to 100 ready for the next fire stick.
	/// </summary>
	void DropFireStick()
	{
		Instantiate(FireStick,FireStickHeld.transform.position,FireStickHeld.transform.rotation);
		FireStickHeld.SetActive(false);
		animator.SetBool("stickHeld",false);
		CancelInvoke("DrainTorchFuel");
		CurrentWeapon = EmptyWeapon;
		StickFlameFuel = 100f;
	}

	public void DropFlareGun()
	{
		Inv.DroppedHeldFlareGun();
		Instantiate(FlareGun,FlareGunHeld.transform.position,FlareGunHeld.transform.rotation);
		FlareGunHeld.SetActive(false);
		animator.SetBool("flaregunHeld", false);
		CurrentWeapon = EmptyWeapon;
	}

	void DropRabbitAlive()
	{
		RabbitGuide.SetActive(false);
		animator.SetBool("stickHeld",false);
		HasRabbit = false;
	}
	
	void DropRabbitDead()
	{
		animator.SetBool("stickHeld",false);
		HasRabbit = false;
	}

	/// <summary>
	/// Takes one log, emptying the second slot first if it is full. From 2 logs: Logs becomes 1 and
	/// LogHeld2 hides; next call: Logs becomes 0, logHeld clears, LogHeld1 hides and CheckOldWeapon
	/// runs.
	/// </summary>
	void UsedWood()
	{
		Logs--;
		if(Logs == 0)
		{
			animator.SetBool("logHeld",false);
		}
		if(LogHeld2.activeSelf)
		{
			LogHeld2.SetActive(false);
		}
		else
		{
			HasLog = false;
			LogHeld1.SetActive(false);
			CheckOldWeapon();
		}
	}

	/// <summary>
	/// The first match wins, and each branch needs that item's inventory model to be active. Only
	/// GotTornMetal sets HasAxePlane, so once it has run the plane axe becomes the fallback when
	/// nothing else matches.
	/// </summary>
	void CheckOldWeapon()
	{
		if(OldWeapon == AxeHeld && Inv.Inv_AxeModel.activeSelf)
		{
			GotAxe();
		}
		else if(OldWeapon == AxeCraftedHeld && Inv.Inv_AxeCraftedModel.activeSelf)
		{
			GotAxeCrafted();
		}
		else if(OldWeapon == AxeRustyHeld && Inv.Inv_AxeRustyModel.activeSelf)
		{
			GotAxeRusty();
		}
		else if(OldWeapon == SpearHeld && Inv.Inv_SpearModel.activeSelf)
		{
			GotSpear();
		}
		else if(OldWeapon == FlareGunHeld && Inv.Inv_FlareGunModel.activeSelf)
		{
			GotFlareGun();
		}
		else if(OldWeapon == BowHeld && Inv.Inv_BowModel.activeSelf)
		{
			GotBow();
		}
		else if(HasAxePlane)
		{
			EquipAxePlane();
		}
	}

	/// <summary>
	/// Prefers an inventory rock: with Rocks above zero the inventory pays and the held rock stays;
	/// with none, a held rock is removed; with neither, nothing changes.
	/// </summary>
	public void UsedRock()
	{
		if(PlayerInventory.Rocks > 0)
		{
			Inv.UsedRockInventory();
		}
		else if(RockHeld.activeSelf)
		{
			CurrentWeapon = EmptyWeapon;
			animator.SetBool("rockHeld", false);
			RockHeld.SetActive(false);
			HasRock = false;
		}
	}

	/// <summary>
	/// Always empties the hand of the rock, whatever the inventory holds.
	/// </summary>
	public void UsedRockCraft()
	{
		CurrentWeapon = EmptyWeapon;
		animator.SetBool("rockHeld", false);
		RockHeld.SetActive(false);
		HasRock = false;
		CheckOldWeapon();
	}

	/// <summary>
	/// Unlike GotStick, this equips even when something is held; SetActiveRecursively also switches
	/// on the stick's children.
	/// </summary>
	public void EquipStick()
	{
		CheckActive();
		CurrentWeapon = StickHeld;
		animator.SetBool("stickHeld", true);
		StickHeld.SetActiveRecursively(true);
		HasStick = true;
	}

	public void EquipRock()
	{
		CheckActive();
		CurrentWeapon = RockHeld;
		animator.SetBool("rockHeld", true);
		RockHeld.SetActiveRecursively(true);
		HasRock = true;
	}

	/// <summary>
	/// Same preference as UsedRock, but emptying the hand here also lets CheckOldWeapon restore a
	/// stashed weapon.
	/// </summary>
	public void UsedStick()
	{
		if(PlayerInventory.Sticks > 0)
		{
			Inv.UsedStickInventory();
		}
		else if(StickHeld.activeSelf)
		{
			CurrentWeapon = EmptyWeapon;
			animator.SetBool("stickHeld", false);
			StickHeld.SetActive(false);
			HasStick = false;
			CheckOldWeapon();

		}
	}

	public void UsedStickCraft()
	{
		CurrentWeapon = EmptyWeapon;
		animator.SetBool("stickHeld", false);
		StickHeld.SetActive(false);
		HasStick = false;
		CheckOldWeapon();
	}

	/// <summary>
	/// Checks the opposite way from the stick and rock: a held arm is used first, and only
	/// otherwise the inventory.
	/// </summary>
	void UsedArm()
	{
		if(ArmHeld.activeSelf)
		{
			CurrentWeapon = EmptyWeapon;
			animator.SetBool("stickHeld",false);
			ArmHeld.SetActive(false);
			HasArm = false;
		}
		else
		{
			Inv.UsedArmInventory();
		}
	}

	void UsedLeg()
	{
		if (LegHeld.activeSelf)
		{
			CurrentWeapon = EmptyWeapon;
			animator.SetBool("stickHeld",false);
			LegHeld.SetActive(false);
			HasLeg = false;
		}
		else
		{
			Inv.UsedLegInventory();
		}
	}

	void UsedHead()
	{
		if(HeadHeld.activeSelf)
		{
			CurrentWeapon = EmptyWeapon;
			animator.SetBool("rockHeld",false);
			HeadHeld.SetActive(false);
			HasHead = false;
		}
		else
		{
			Inv.UsedHeadInventory();
		}
	}
	
	void UsedRabbit()
	{
		RabbitGuide.SetActive(false);
		HasRabbit = false;
	}

	/// <summary>
	/// The first drain tick comes 5 seconds after pick-up, then one every second.
	/// </summary>
	public void GotFireStick()
	{
		CheckActive();
		FireStickHeld.SetActive(true);
		animator.SetBool("stickHeld", true);
		StickFlameFuel = 100f;
		FireStickFlame.SetActive(true);
		InvokeRepeating("DrainTorchFuel",5f,1f);
	}

	/// <summary>
	/// Flame size is fuel/1000, so 100 gives 0.1 and 50 gives 0.05. Dry fuel reaches zero on the
	/// 100th tick, about 104 seconds after pick-up; in rain it takes 50 ticks, about 54 seconds.
	/// The stick is then dropped into the world.
	/// </summary>
	void DrainTorchFuel()
	{
		if(!Clock.Raining)
		{
			StickFlameFuel -= 1f;
		}
		else
		{
			StickFlameFuel -= 2f;
		}
		StickFlameScale.particleScale = (StickFlameFuel/100)/10;
		if(StickFlameFuel <= 0)
		{
			FireStickFlame.SetActive(false);
			CancelInvoke("DrainTorchFuel");
			DropFireStick();
		}
	}

	void DropSmallRock()
	{
		CurrentWeapon = EmptyWeapon;
		SmallRockHeld.SetActive(false);
		animator.SetBool("ballHeld", false);
		Instantiate(SmallRock, SmallRockHeld.transform.position, SmallRockHeld.transform.rotation);
	}

	/// <summary>
	/// Puts the ball on the ground at the hand instead of into the inventory.
	/// </summary>
	void DropTennisBall()
	{
		CurrentWeapon = EmptyWeapon;
		TennisBallHeld.SetActive(false);
		animator.SetBool("ballHeld", false);
		Instantiate(TennisBall, TennisBallHeld.transform.position, TennisBallHeld.transform.rotation);
	}
	
	void ThrowTennisBall()
	{
		if(!Throwing)
		{
			Throwing = true;
			Invoke("RealThrowTennis", 0.38f);
		}
	}
	
	/// <summary>
	/// CheckOldWeapon waits 2 seconds, so a stashed weapon returns only after the throw.
	/// </summary>
	void RealThrowTennis()
	{
		GameObject newTennisBall = Instantiate(TennisBall, TennisBallHeld.transform.position, TennisBallHeld.transform.rotation) as GameObject;
		newTennisBall.rigidbody.AddForce(Camera.mainCamera.transform.forward * Random.Range(1500,1800));
		newTennisBall.rigidbody.AddTorque(Camera.mainCamera.transform.forward * Random.Range(1500,1800));
		CurrentWeapon = EmptyWeapon;
		TennisBallHeld.SetActive(false);
		animator.SetBool("ballHeld", false);
		Invoke("CheckOldWeapon",2f);
		Throwing = false;
	}

	void ThrowHead()
	{
		Invoke("RealThrowHead",0.38f);
	}

	void RealThrowHead()
	{
		GameObject newHead = Instantiate(Head,HeadHeld.transform.position,HeadHeld.transform.rotation) as GameObject;
		newHead.rigidbody.AddForce(Camera.mainCamera.transform.forward * Random.Range(1500,1800));
		newHead.rigidbody.AddTorque(Camera.mainCamera.transform.forward * Random.Range(1500,1800));
		CurrentWeapon = EmptyWeapon;
		HeadHeld.SetActive(false);
		HasHead = false;
		animator.SetBool("ballHeld", false);
	}

	void ThrowSmallRock()
	{
		if(!Throwing)
		{
			Throwing = true;
			Invoke("RealThrowSmallRock",0.38f);
		}
	}

	void RealThrowSmallRock()
	{
		GameObject newSmallRock = Instantiate(SmallRock,SmallRockHeld.transform.position,SmallRockHeld.transform.rotation) as GameObject;
		newSmallRock.rigidbody.AddForce(Camera.mainCamera.transform.forward * Random.Range(3000,4000));
		newSmallRock.rigidbody.AddTorque(Camera.mainCamera.transform.forward * Random.Range(3000,4000));
		CurrentWeapon = EmptyWeapon;
		SmallRockHeld.SetActive(false);
		animator.SetBool("ballHeld", false);
		Invoke("CheckOldWeapon",2f);
		Throwing = false;
	}

	/// <summary>
	/// The FSM event goes out on the press and the bottle is spawned 0.5 seconds later.
	/// </summary>
	void ThrowMolotov()
	{
		if(!Throwing)
		{
			Throwing = true;
			Invoke("RealThrowMolotov",0.5f);
			pm.SendEvent("molotovAttack");
		}
	}

	void ThrowBombTimed()
	{
		if(!Throwing)
		{
			Throwing = true;
			Invoke("RealThrowBombTimed",0.5f);
			pm.SendEvent("molotovAttack");
		}
	}

	/// <summary>
	/// Physics.IgnoreCollision stops the new bomb from colliding with the player's root collider,
	/// which it spawns next to. Force is 2500, against 5000 for the molotov and 1500 for the sticky
	/// bomb.
	/// </summary>
	void RealThrowBombTimed()
	{
		GameObject newBomb = Instantiate(BombTimed,BombTimedHeld.transform.position,BombTimedHeld.transform.rotation) as GameObject;
		BombTimedHeld.SetActive(false);
		newBomb.rigidbody.AddForce(2500 * Camera.mainCamera.transform.forward);
		newBomb.rigidbody.AddTorque(800 * transform.forward);
		
		Physics.IgnoreCollision(transform.root.collider, newBomb.collider);
		animator.SetBool("molotovHeld",false);
		CurrentWeapon = EmptyWeapon;
		Throwing = false;
	}

	void ThrowBombSticky()
	{
		if(!Throwing)
		{
			Throwing = true;
			Invoke("RealThrowBombSticky",0.5f);
			pm.SendEvent("molotovAttack");
		}
	}
	
	void RealThrowBombSticky()
	{
		GameObject newBomb = Instantiate(BombSticky,BombStickyHeld.transform.position,BombStickyHeld.transform.rotation) as GameObject;
		BombStickyHeld.SetActive(false);
		newBomb.rigidbody.AddForce(1500 * Camera.mainCamera.transform.forward);
		newBomb.rigidbody.AddTorque(800 * transform.forward);
		
		Physics.IgnoreCollision(transform.root.collider, newBomb.collider);
		animator.SetBool("molotovHeld",false);
		CurrentWeapon = EmptyWeapon;
		Throwing = false;
	}

	/// <summary>
	/// A molotov is taken from the inventory count only when one is there.
	/// </summary>
	void RealThrowMolotov()
	{
		GameObject newMolotov = Instantiate(Molotov,MolotovHeld.transform.position,MolotovHeld.transform.rotation) as GameObject;
		newMolotov.rigidbody.AddForce(5000 * Camera.mainCamera.transform.forward);
		newMolotov.rigidbody.AddTorque(800 * transform.forward);

		Physics.IgnoreCollision(transform.root.collider, newMolotov.collider);
		MolotovHeld.SetActive(false);
		animator.SetBool("molotovHeld",false);
		CurrentWeapon = EmptyWeapon;
		if(PlayerInventory.Molotovs > 0)
		{
			Inv.TookMolotov();
		}
		Throwing = false;
	}

	void ChargeTorch()
	{
		BatteryCharge = 100f;
	}

	/// <summary>
	/// Hides the current item object but leaves CurrentWeapon and the animator flags alone; GotLog
	/// clears the flags itself afterwards.
	/// </summary>
	void CheckActiveBook()
	{
		CurrentWeapon.SetActive(false);
	}

	/// <summary>
	/// Molotov, club, fire stick, logs, small rock and tennis ball are dropped into the world; the
	/// other items are stashed into the inventory. DropLog1 runs CheckOldWeapon, so a stored axe
	/// can be re-equipped partway through; the axe checks come after the log checks and stash it
	/// again.
	/// </summary>
	public void CheckActive()
	{
		if(MolotovHeld.activeSelf) 
		{ 
			DropMolotov(); 
		} 
		if(ClubHeld.activeSelf) 
		{ 
			DropClub(); 
		} 
		if(Book.activeSelf) 
		{
			SendMessage("CloseTheBook");
		}
		if(FlareGunHeld.activeSelf)
		{
			StashFlareGun();
		}
		if(RabbitBodyHeld.activeSelf)
		{
			StashRabbit();
		}
		if(LizardBodyHeld.activeSelf)
		{
			StashLizard();
		}
		if(FishHeld.activeSelf)
		{
			StashFish();
		}
		if(FireStickHeld.activeSelf)
		{
			DropFireStick();
		}
		if(LogHeld1.activeSelf)
		{
			DropLog1();
		}
		if(LogHeld2.activeSelf)
		{
			DropLog2();
		}
		if(AxePlaneHeld.activeSelf)
		{
			StashTornMetal();
		}
		if(StickHeld.activeSelf)
		{
			StashStick();
		}
		if(BowHeld.activeSelf)
		{
			StashBow();
		}
		if(HeadHeld.activeSelf)
		{
			StashHead();
		}
		if(ArmHeld.activeSelf)
		{
			StashArm();
		}
		if(LegHeld.activeSelf)
		{
			StashLeg();
		}
		if(StickHeldUpgraded.activeSelf)
		{
			StashStickUpgraded();
		}
		if(SpearHeld.activeSelf)
		{
			StashSpear();
		}
		if(RockHeld.activeSelf)
		{
			StashRock();
		}
		if(SmallRockHeld.activeSelf)
		{
			DropSmallRock();
		}
		// The bow was already stashed by the earlier check, so this one only fires if that stash
		// left it active.
		if(BowHeld.activeSelf)
		{
			StashBow();
		}
		if(TennisBallHeld.activeSelf)
		{
			DropTennisBall();
		}
		if(AxeHeld.activeSelf)
		{
			StashAxe();
		}
		if(AxeRustyHeld.activeSelf)
		{
			StashAxeRusty();
		}
		if(AxeCraftedHeld.activeSelf)
		{
			StashAxeCrafted();
		}
	}

	/// <summary>
	/// Clears the left hand the way CheckActive clears the right; the pedometer and cassette player
	/// are put away, not dropped.
	/// </summary>
	void CheckActiveLeftHand()
	{
		if(LighterHeld.activeSelf)
		{
			StashLighter();
		}
		if(PlasticTorchHeld.activeSelf)
		{
			StashPlasticTorch();
		}
		if(Pedometer.activeSelf)
		{
			ClosePedometer();
		}
		if(WalkManHeld.activeSelf)
		{
			StashWalkMan();
		}
	}

	void GotRabbit()
	{
		RabbitGuide.SetActive(true);
		CheckActive();
		HasRabbit = true;
		RabbitIsAlive = true;
		animator.SetBool("stickHeld", true);
	}
	
	void GotRabbitDead()
	{
		CheckActive();
		HasRabbit = true;
		RabbitIsAlive = false;
	}

	/// <summary>
	/// Empty-handed, the rock goes to the hand and the inventory is told to show it; otherwise it
	/// is only added to the inventory count.
	/// </summary>
	public void GotRock()
	{
		if(CurrentWeapon == EmptyWeapon)
		{
			HasRock = true;
			Inv.ShowLogRock();
			CheckActive();
			CurrentWeapon = RockHeld;
			animator.SetBool("rockHeld", true);
			RockHeld.SetActiveRecursively(true);
		}
		else
		{
			Inv.AddRock();
		}
	}

	/// <summary>
	/// AxeTutShown is shared with GotAxe and GotAxeRusty, so the axe tutorial appears once across
	/// all three.
	/// </summary>
	public void GotTornMetal()
	{
		if(!AxeTutShown)
		{
			Tuts.ShowAxeTut();
			AxeTutShown = true;
		}
		Sfx.PlayWhoosh();
		Inv.AddPlaneAxe();
		CheckActive();
		CurrentWeapon = AxePlaneHeld;
		AxePlaneHeld.SetActiveRecursively(true);
		animator.SetBool("axeHeld", true);
		animator.SetBool("stickHeld", true);
		HasAxePlane = true;
	}

	public void EquipAxePlane()
	{
		CheckActive();
		CurrentWeapon = AxePlaneHeld;
		animator.SetBool("stickHeld", true);
		animator.SetBool("axeHeld", true);
		AxePlaneHeld.SetActiveRecursively(true);
	}

	/// <summary>
	/// Same hand-or-inventory rule as GotRock.
	/// </summary>
	public void GotStick()
	{
		if(CurrentWeapon == EmptyWeapon)
		{
			Inv.ShowLogSticks();
			HasStick = true;
			CheckActive();
			CurrentWeapon = StickHeld;
			animator.SetBool("stickHeld", true);
			StickHeld.SetActiveRecursively(true);
		}
		else
		{
			Inv.AddStick();
		}
	}

	public void GotStickUpgraded()
	{
		CheckActive();
		CurrentWeapon = StickHeldUpgraded;
		animator.SetBool("stickHeld", true);
		StickHeldUpgraded.SetActive(true);
		CheckStickUpgradeStats();
	}

	public void GotLeg()
	{
		if(CurrentWeapon == EmptyWeapon)
		{
			CheckActive();
			CurrentWeapon = LegHeld;
			HasLeg = true;
			animator.SetBool("stickHeld", true);
			animator.SetBool("axeHeld", true);
			LegHeld.SetActive(true);
		}
		else
		{
			Inv.AddLeg();
		}
	}

	public void GotHead()
	{
		if(CurrentWeapon == EmptyWeapon)
		{
			HasHead = true;
			CheckActive();
			CurrentWeapon = HeadHeld;
			animator.SetBool("rockHeld", true);
			HeadHeld.SetActiveRecursively(true);
		}
		else
		{
			Inv.AddHead();
		}
	}

	/// <summary>
	/// Unconditional form of GotHead: it clears the hand and equips the head whatever is held.
	/// </summary>
	public void EquipHead()
	{
				HasHead = true;
				CheckActive();
				CurrentWeapon = HeadHeld;
				animator.SetBool("rockHeld", true);
				HeadHeld.SetActiveRecursively(true);
	}
	
	public void EquipArm()
	{
		CheckActive();
		CurrentWeapon = ArmHeld;
		HasArm = true;
		animator.SetBool("stickHeld", true);
		animator.SetBool("axeHeld", true);
		ArmHeld.SetActiveRecursively(true);
		HasArm = true;
	}
	
	public void EquipLeg()
	{
		CheckActive();
		CurrentWeapon = LegHeld;
		HasLeg = true;
		animator.SetBool("stickHeld", true);
		animator.SetBool("axeHeld", true);
		LegHeld.SetActive(true);
	}
	
	public void GotArm()
	{
		if(CurrentWeapon == EmptyWeapon)
		{
			CheckActive();
			CurrentWeapon = ArmHeld;
			HasArm = true;
			animator.SetBool("axeHeld", true);
			animator.SetBool("stickHeld", true);
			ArmHeld.SetActiveRecursively(true);
			HasArm = true;
		}
		else
		{
			Inv.AddArm();
		}
	}

	public void CheckStickUpgradeStats()
	{
	}

	/// <summary>
	/// The inventory is told about the axe before CheckActive runs.
	/// </summary>
	public void GotAxe()
	{
		if(!AxeTutShown)
		{
			Tuts.ShowAxeTut();
			AxeTutShown = true;
		}
		Inv.AddAxeInv();
		CheckActive();
		CurrentWeapon = AxeHeld;
		AxeHeld.SetActiveRecursively(true);
		animator.SetBool("axeHeld", true);
		animator.SetBool("stickHeld", true);
	}

	public void GotAxeRusty()
	{
		if(!AxeTutShown)
		{
			Tuts.ShowAxeTut();
			AxeTutShown = true;
		}
		Inv.AddAxeRustyInv();
		CheckActive();
		CurrentWeapon = AxeRustyHeld;
		AxeRustyHeld.SetActiveRecursively(true);
		animator.SetBool("axeHeld", true);
		animator.SetBool("stickHeld", true);
	}
	
	public void GotAxeCrafted()
	{
		CheckActive();
		CurrentWeapon = AxeCraftedHeld;
		AxeCraftedHeld.SetActiveRecursively(true);
		animator.SetBool("axeHeld", true);
		animator.SetBool("stickHeld", true);
	}

	public void GotSpear()
	{
			CheckActive();
			CurrentWeapon = SpearHeld;
			animator.SetBool("spearHeld", true);
			SpearHeld.SetActive(true);
	}

	/// <summary>
	/// The nocked-arrow visibility is set from the arrow count at equip time; the bowAnimator check
	/// skips the bow reset when it is not yet set.
	/// </summary>
	public void GotBow()
	{
			CheckActive();
			CurrentWeapon = BowHeld;
		Inv.AddBowInv();
			if(PlayerInventory.Arrows > 0)
			{
				ArrowAnimated.SetActive(true);
			}
			else
			{
				ArrowAnimated.SetActive(false);
			}
			animator.SetBool("drawBowBool",false);
			if(bowAnimator)
			{
				bowAnimator.SetBool("drawBool", false);
			}
			animator.SetBool("bowHeld", true);
			BowHeld.SetActive(true);
	}

	public void GotLighter()
	{
		CheckActiveLeftHand();
		Sfx.PlayPickUp();
		TurnLighterOn();
	}

	/// <summary>
	/// Leans forward for 4 seconds; FinishLightingFire then stands back up and puts the lighter
	/// away unless InDark.
	/// </summary>
	public void LightTheFire()
	{
		GotLighter();
		animator.SetBool("leanForward",true);
		Invoke("FinishLightingFire",4f);
	}

	void FinishLightingFire()
	{
		animator.SetBool("leanForward",false);
		if(!InDark)
		{
			StashLighter();
		}
	}

	/// <summary>
	/// Does not look at the battery; TurnOnLastLight makes that check before calling.
	/// </summary>
	public void GotPlasticTorch()
	{
		CheckActiveLeftHand();
		CurrentLight = PlasticTorchHeld;
		LightOff = false;
		CheckActiveLeftHand();
		PlasticTorchHeld.SetActiveRecursively(true);
		animator.SetBool("flashLightHeld", true);
		TorchOn = true;
		Sfx.PlayTorchOn();
		LightOff = false;
		Tuts.DontShowLighter();
	}

	/// <summary>
	/// Uses one stick and one rock, clears the pose flags, empties the hand, then equips the spear.
	/// </summary>
	void CraftSpear()
	{
		PreviousWeapon();
		UsedStick();
		UsedRock();
		Sfx.PlayTwinkle();
		TurnOffHeldItems();
		CheckActive();
		CurrentWeapon = SpearHeld;
		animator.SetBool("spearHeld", true);
		SpearHeld.SetActive(true);
	}

	/// <summary>
	/// Sets the static StickUpgrade flag and uses one stick and cloth.
	/// </summary>
	void CraftStickUpgrade()
	{
		PreviousWeapon();
		StickUpgrade = true;
		UsedStick();
		Inv.UsedCloth();
		Sfx.PlayTwinkle();
		TurnOffHeldItems();
		CheckActive();
		CurrentWeapon = StickHeldUpgraded;
		animator.SetBool("stickHeld", true);
		StickHeldUpgraded.SetActive(true);
	}

	/// <summary>
	/// Changes the shared weaponInfo in place, so the effects stack: two teeth crafts give +6
	/// damage, -4 speed and -2 tired speed, using 10 teeth each time.
	/// </summary>
	void CraftStickUpgradeTeeth()
	{
		UpgradeStickStats.weaponDamage += 3;
		UpgradeStickStats.weaponSpeed -= 2;
		UpgradeStickStats.tiredSpeed -= 1;
		Inv.UsedTeeth(10);
		TeethUpgrade.SetActive(true);
		Sfx.PlayTwinkle();
		TurnOffHeldItems();
		CheckActive();
		CurrentWeapon = StickHeldUpgraded;
		animator.SetBool("stickHeld", true);
		StickHeldUpgraded.SetActive(true);
	}

	/// <summary>
	/// Feathers add 3 speed and 1 tired speed for 3 feathers; after one teeth craft and one
	/// feathers craft the net change is +3 damage, +1 speed and 0 tired speed.
	/// </summary>
	void CraftStickUpgradeFeathers()
	{
		UpgradeStickStats.weaponSpeed += 3;
		UpgradeStickStats.tiredSpeed += 1;
		Inv.UsedFeathers(3);
		FeathersUpgrade.SetActive(true);
		Sfx.PlayTwinkle();
		TurnOffHeldItems();
		CheckActive();
		CurrentWeapon = StickHeldUpgraded;
		animator.SetBool("stickHeld", true);
		StickHeldUpgraded.SetActive(true);

	}

	void TurnOffHeldItems()
	{
		animator.SetBool("stickHeld",false);
		animator.SetBool("axeHeld",false);
		animator.SetBool("rockHeld",false);
		animator.SetBool("ballHeld",false);
		animator.SetBool("spearHeld",false);
	}

	/// <summary>
	/// With something already in hand this does nothing, with no inventory fallback.
	/// </summary>
	void GotTennisBall()
	{
		if(EmptyWeapon == CurrentWeapon)
		{
			CheckActive();
			CurrentWeapon = TennisBallHeld;
			Sfx.PlayWhoosh();
			animator.SetBool("ballHeld", true);
			TennisBallHeld.SetActive(true);
		}
	}

	void GotSmallRock()
	{
		if(EmptyWeapon == CurrentWeapon)
		{
			CheckActive();
			CurrentWeapon = SmallRockHeld;
			Sfx.PlayWhoosh();
			SmallRockHeld.SetActive(true);
			animator.SetBool("ballHeld",true);
		}
	}

	/// <summary>
	/// Every call adds 5 flares, including re-equips done by CheckOldWeapon; 3 flares left becomes
	/// 8.
	/// </summary>
	public void GotFlareGun()
	{
		Inv.AddFlareGun() ;
		Sfx.PlayWhoosh();
		CheckActive();
		CurrentWeapon = FlareGunHeld;
		Flares += 5;
		FlareGunHeld.SetActive(true);
		animator.SetBool("flaregunHeld",true);
	}

	/// <summary>
	/// The lighter comes out unlit; SparkLighter starts 0.5 seconds later and repeats every 0.5
	/// seconds.
	/// </summary>
	void TurnLighterOn()
	{

		CurrentLight = LighterHeld;
		CheckActiveLeftHand();
		Sfx.PlayWhoosh();
		animator.SetBool("lighterHeld", true);
		LighterHeld.SetActiveRecursively(true);
		InvokeRepeating("SparkLighter",0.5f,0.5f);
		LighterFlame.SetActive(false);
		LightOff = false;
		Tuts.DontShowLighter();
	}

	void CloseInventoryForBook()
	{
		Sfx.PlayCloseInventory();
		Inv.Inventory.tag = "closed";
		Inv.Close();
	}

	int LighterDice;

	/// <summary>
	/// While the flame is out and the inventory is closed, each spark rolls Random.Range(0,2),
	/// giving 0 or 1. On 0 the flame lights and TurnLighterOff is queued for 10 to 34 seconds
	/// later; the repeating spark keeps running and relights it after that.
	/// </summary>
	void SparkLighter()
	{
		if(!LighterFlame.activeSelf && !PlayerInventory.InventoryOpen)
		{
			Sfx.PlayLighterSound();
			LighterDice = Random.Range(0,2);
			animator.SetBool("lighterIgnite",true);
			if(LighterDice == 0)
			{
				Invoke("TurnLighterOff",Random.Range(10,35));
				animator.SetBool("lighterIgnite", false);
				LighterFlame.SetActive(true);
			}
		}
	}

	void TurnLighterOff()
	{
		LighterFlame.SetActive(false);
	}
	
	public void GotCassettePlayer()
	{
		CheckActiveLeftHand();
		WalkManHeld.SetActive(true);
		animator.SetBool("walkmanHeld",true);
	}

	/// <summary>
	/// CurrentLight stays the torch, so the next Lighter press relights it if charge remains.
	/// </summary>
	void StashPlasticTorch()
	{
		Sfx.PlayPickUp();
		Sfx.PlayTorchOff();
		LightOff = true;
		TorchOn = false;
		PlasticTorchHeld.SetActive(false);
		animator.SetBool("flashLightHeld", false);
		Inv.AddPlasticTorch();
		Tuts.InventoryTutorial();
	}

	/// <summary>
	/// The cassette player stays visible for 2 seconds after walkmanHeld clears.
	/// </summary>
	public void CloseWalkMan()
	{
		animator.SetBool("walkmanHeld", false);
		Invoke("TurnOffWalkManReal", 2f);
	}

	public void TurnOffWalkManReal()
	{
		WalkManHeld.SetActive(false);
	}

	/// <summary>
	/// Used by GotLog; bowHeld, molotovHeld, the generic holds and lighterHeld are not cleared
	/// here.
	/// </summary>
	void disableAllAnimatorWeapons()
	{
		animator.SetBool("stickHeld", false);
		animator.SetBool("axeHeld", false);
		animator.SetBool("itemHeld", false);
		animator.SetBool("flaregunHeld", false);
		animator.SetBool("rockHeld", false);
		animator.SetBool("ballHeld", false);
		animator.SetBool("spearHeld", false);
		animator.SetBool("walkmanHeld", false);
		animator.SetBool("flareHeld", false);
	}

	/// <summary>
	/// A third log cannot be held: it is spawned on the ground at the second slot and the count is
	/// taken back down, so Logs goes 2, 3, 2.
	/// </summary>
	public void GotLog()
	{
		Logs++;
		Inv.ShowLogLogs();
		CheckActiveBook();
		HasLog = true;
		disableAllAnimatorWeapons();
		animator.SetBool("logHeld", true);
		if(!LogHeld1.activeSelf)
		{
			LogHeld1.SetActive(true);
		}
		else if(!LogHeld2.activeSelf)
		{
			LogHeld2.SetActive(true);
		}
		else
		{
			Instantiate(Log,LogHeld2.transform.position,LogHeld2.transform.rotation);
			Logs--;
		}
		Inv.ShowLogLogs();
	}

	/// <summary>
	/// Cancelling the repeating spark keeps it from relighting a lighter that is no longer held.
	/// </summary>
	void StashLighter()
	{
		Sfx.PlayPickUp();
		CancelInvoke("SparkLighter");
		animator.SetBool("lighterIgnite",false);
		animator.SetBool("lighterHeld",false);
		LighterFlame.SetActive(false);
		LighterHeld.SetActive(false);
	}

	void StashHead()
	{
		Sfx.PlayPickUp();
		animator.SetBool("rockHeld", false);
		HeadHeld.SetActive(false);
		HasHead = false;
		Inv.AddHead();
		Tuts.InventoryTutorial();
	}

	void StashArm()
	{
		Sfx.PlayPickUp();
		animator.SetBool("stickHeld", false);
		animator.SetBool("axeHeld",false);
		ArmHeld.SetActive(false);
		HasArm = false;
		Inv.AddArm();
		Tuts.InventoryTutorial();
	}

	void StashLeg()
	{
		Sfx.PlayPickUp();
		animator.SetBool("stickHeld", false);
		animator.SetBool("axeHeld",false);
		LegHeld.SetActive(false);
		HasLeg = false;
		Inv.AddLeg();
		Tuts.InventoryTutorial();
	}

	void StashStick()
	{
		Sfx.PlayPickUp();
		animator.SetBool("stickHeld",false);
		StickHeld.SetActive(false);
		HasStick = false;
		Inv.AddStick();
		Tuts.InventoryTutorial();
	}

	void StashStickUpgraded()
	{
		Sfx.PlayPickUp();
		animator.SetBool("stickHeld",false);
		StickHeldUpgraded.SetActive(false);
		HasStick = false;
		Inv.AddStickUpgraded();
		Tuts.InventoryTutorial();
	}

	void StashTornMetal()
	{
		Sfx.PlayPickUp();
		animator.SetBool("stickHeld", false);
		animator.SetBool("axeHeld", false);
		AxePlaneHeld.SetActive(false);
	}

	void StashRock()
	{
		Sfx.PlayPickUp();
		RockHeld.SetActive(false);
		animator.SetBool("rockHeld",false);
		HasRock = false;
		Inv.AddRock();
		Tuts.InventoryTutorial();
	}

	/// <summary>
	/// OldWeapon is recorded before CurrentWeapon is cleared, which lets CheckOldWeapon bring this
	/// axe back after a later drop.
	/// </summary>
	void StashAxe()
	{
		OldWeapon = CurrentWeapon;
		Sfx.PlayPickUp();
		animator.SetBool("stickHeld",false);
		animator.SetBool("axeHeld", false);
		AxeHeld.SetActive(false);
		CurrentWeapon = EmptyWeapon;
		Inv.AddAxe();
		Tuts.InventoryTutorial();
	}
	
	void StashAxeRusty()
	{
		OldWeapon = CurrentWeapon;
		Sfx.PlayPickUp();
		animator.SetBool("stickHeld",false);
		animator.SetBool("axeHeld", false);
		AxeRustyHeld.SetActive(false);
		CurrentWeapon = EmptyWeapon;
		Inv.AddAxeRusty();
		Tuts.InventoryTutorial();
	}
	
	void StashAxeCrafted()
	{
		OldWeapon = CurrentWeapon;
		Sfx.PlayPickUp();
		animator.SetBool("stickHeld",false);
		animator.SetBool("axeHeld", false);
		AxeCraftedHeld.SetActive(false);
		CurrentWeapon = EmptyWeapon;
		Inv.AddAxeCrafted();
		Tuts.InventoryTutorial();
	}

	void StashLizard()
	{
		animator.SetBool("genericWideHeld", false);
		Sfx.PlayPickUp();
		HasLizardBody = false;
		LizardBodyHeld.SetActive(false);
		Inv.GotLizardBody();
	}

	void StashRabbit()
	{
		animator.SetBool("genericWideHeld", false);
		Sfx.PlayPickUp();
		HasRabbitBody = false;
		RabbitBodyHeld.SetActive(false);
		Inv.GotRabbitBody();
	}

	void StashFish()
	{
		animator.SetBool("genericHeld",false);
		Sfx.PlayPickUp();
		HasFish = false;
		FishHeld.SetActive(false);
		Inv.GotFish();
		Tuts.InventoryTutorial();
	}

	public void HoldFish()
	{
		animator.SetBool("genericHeld", true);
		CheckActive();
		FishHeld.SetActive(true);
		CurrentWeapon = FishHeld;
		HasFish = true;
	}

	public void HoldLizardBody()
	{
		animator.SetBool("genericWideHeld", true);
		CheckActive();
		LizardBodyHeld.SetActive(true);
		CurrentWeapon = LizardBodyHeld;
		HasLizardBody = true;
	}

	public void HoldRabbitBody()
	{
		animator.SetBool("genericWideHeld", true);
		CheckActive();
		RabbitBodyHeld.SetActive(true);
		CurrentWeapon = RabbitBodyHeld;
		HasRabbitBody = true;
	}
	
	/// <summary>
	/// Drops a RabbitSpawn prefab rather than a copy of the held body; the lizard and fish drops
	/// work the same way.
	/// </summary>
	void DropRabbit()
	{
		Instantiate(RabbitSpawn,RabbitBodyHeld.transform.position,RabbitBodyHeld.transform.rotation);
		RabbitBodyHeld.SetActive(false);
		HasRabbitBody = false;
		animator.SetBool("genericWideHeld",false);
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	void DropLizard()
	{
		Instantiate(LizardSpawn,LizardBodyHeld.transform.position,LizardBodyHeld.transform.rotation);
		LizardBodyHeld.SetActive(false);
		animator.SetBool("genericWideHeld",false);
		HasLizardBody = false;
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	void DropFish()
	{
		Instantiate(FishSpawn,FishHeld.transform.position,FishHeld.transform.rotation);
		FishHeld.SetActive(false);
		animator.SetBool("genericHeld",false);
		HasFish = false;
		CurrentWeapon = EmptyWeapon;
		CheckOldWeapon();
	}

	/// <summary>
	/// The Used body methods empty the hand without spawning anything, then call CheckOldWeapon.
	/// </summary>
	public void UsedFish()
	{
			animator.SetBool("genericHeld",false);
			CurrentWeapon = EmptyWeapon;
			FishHeld.SetActive(false);
			HasFish = false;
			CheckOldWeapon();
	}

	public void UsedLizardBody()
	{
			animator.SetBool("genericWideHeld",false);
			CurrentWeapon = EmptyWeapon;
			LizardBodyHeld.SetActive(false);
			HasLizardBody = false;
			CheckOldWeapon();
	}

	public void UsedRabbitBody()
	{
			animator.SetBool("genericWideHeld",false);
			CurrentWeapon = EmptyWeapon;
			RabbitBodyHeld.SetActive(false);
			HasRabbitBody = false;
			CheckOldWeapon();
	}

	void StashFlareGun()
	{
		Sfx.PlayPickUp();
		animator.SetBool("flaregunHeld", false);
		FlareGunHeld.SetActive(false);
		Inv.AddFlareGun();
		Tuts.InventoryTutorial();
	}

	void StashWalkMan()
	{
		Sfx.PlayPickUp();
		WalkManHeld.SetActive(false);
		animator.SetBool("walkmanHeld",false);
	}

	void StashSpear()
	{
		Sfx.PlayPickUp();
		animator.SetBool("spearHeld",false);
		SpearHeld.SetActive(false);
		Inv.AddSpear();
		Tuts.InventoryTutorial();
	}

	/// <summary>
	/// Clears the bow draw state on both animators, so the bow comes back undrawn when it is next
	/// equipped.
	/// </summary>
	void StashBow()
	{
		Sfx.PlayPickUp();
		BowHeld.SetActive(false);
		animator.SetBool("bowHeld", false);
		animator.SetBool("drawBowBool",false);
		if(bowAnimator)
		{
			bowAnimator.SetBool("drawBool", false);
		}
		Inv.AddBow();
	}

	/// <summary>
	/// Leans forward, and resetLeanForward undoes it one second later.
	/// </summary>
	public void lightObject()
	{
		animator.SetBool("leanForward",true);
		Invoke("resetLeanForward", 1f);
	}

	/// <summary>
	/// Toggles sitting. When sitting down, the player's position is taken in the seat's local space
	/// and angle = atan2(x, z) in degrees. At local (0,0,2) the angle is 0, so seatOffset is 10 and
	/// the player moves +1; at (0,0,-2) it is 180, giving -10 and -1; at (2,0,0) it is exactly 90,
	/// which takes the else branch. The move uses the player's own parent-space z.
	/// </summary>
	void SitOnBench(Transform trn)
	{
		if(!fsmSittingBool.Value)
		{
			onBench = true;
			pm.FsmVariables.GetFsmGameObject("seatedGo").Value = trn.gameObject;
			pm.FsmVariables.GetFsmFloat("seatOffsetY").Value = trn.position.y;
			fsmSittingBool.Value = true;
			Vector3 localPos = trn.InverseTransformPoint(transform.position);
			float angle = Mathf.Atan2(localPos.x, localPos.z) * Mathf.Rad2Deg;
			transform.position = trn.position;
			if(angle > -90f && angle < 90f)
			{
				pm.FsmVariables.GetFsmFloat("seatOffset").Value = 10f;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 1);
			}
			else
			{
				pm.FsmVariables.GetFsmFloat("seatOffset").Value = -10f;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 1);
			}

			// While seated, body rotation is off, the camera gets 170 by 170 degrees of look and
			// jumping is disabled; standing up narrows the second range value to 0 and zeroes the
			// camera's local angles.
			mainRotator.enabled = false;
			camRotator.rotationRange = new Vector2(170f,170f);
			FPC.canJump = false;
		}
		else
		{
			fsmSittingBool.Value = false;
			camRotator.rotationRange = new Vector2(170f,0f);
			mainRotator.updateOriginalRotation();
			mainRotator.enabled = true;
			camRotator.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
			FPC.canJump = true;
			onBench = false;
		}
	}

	void resetLeanForward()
	{
		animator.SetBool("leanForward",false);
	}
}
