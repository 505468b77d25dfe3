/*
 * Switches three hint objects on or off, one public method per change, for callers that reach it
 * by name, such as SendMessage.
 */
using UnityEngine;

/// <summary>
/// The tutorial hints shown to the player.
/// </summary>
public class PlayerTuts : MonoBehaviour
{
	public GameObject TutLighter;
	public GameObject TutInventory;
	public GameObject TutAxe;

	public void ShowLighter() { TutLighter.SetActive(true); }
	public void DontShowLighter() { TutLighter.SetActive(false); }
	public void InventoryTutorial() { TutInventory.SetActive(true); }
	public void CloseInventoryTutorial() { TutInventory.SetActive(false); }
	public void ShowAxeTut() { TutAxe.SetActive(true); }
}
