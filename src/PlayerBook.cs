using UnityEngine;

/// <summary>
/// The player's book, closed when another screen or item needs the player.
/// </summary>
public class PlayerBook : MonoBehaviour
{
	public GameObject Book;

	void CloseTheBook()
	{
		Book.SetActive(false);
	}

	void CloseBookForInventory()
	{
		Book.SetActive(false);
	}
}
