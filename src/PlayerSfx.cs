/*
 * Plays one clip per public method through the AudioSource on the same object, which the audio
 * property looks up at each call. The clip fields are set from outside; the example gives each one
 * a clip named after its field, so each call writes that name.
 */
using UnityEngine;

/// <summary>
/// The player's sounds, each played once through the player's AudioSource.
/// </summary>
public class PlayerSfx : MonoBehaviour
{
	public AudioClip PickUp;
	public AudioClip Whoosh;
	public AudioClip Twinkle;
	public AudioClip OpenInventory;
	public AudioClip CloseInventory;
	public AudioClip TorchOn;
	public AudioClip TorchOff;
	public AudioClip ShootFlare;
	public AudioClip LighterSound;
	public AudioClip BowSnap;

	public void PlayPickUp() { audio.PlayOneShot(PickUp); }
	public void PlayWhoosh() { audio.PlayOneShot(Whoosh); }
	public void PlayTwinkle() { audio.PlayOneShot(Twinkle); }
	public void PlayOpenInventory() { audio.PlayOneShot(OpenInventory); }
	public void PlayCloseInventory() { audio.PlayOneShot(CloseInventory); }
	public void PlayTorchOn() { audio.PlayOneShot(TorchOn); }
	public void PlayTorchOff() { audio.PlayOneShot(TorchOff); }
	public void PlayShootFlareSfx() { audio.PlayOneShot(ShootFlare); }
	public void PlayLighterSound() { audio.PlayOneShot(LighterSound); }
	public void PlayBowSnap() { audio.PlayOneShot(BowSnap); }
}
