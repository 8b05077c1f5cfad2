/*
 * Plays each of five clips once through one shared AudioSource. Source and the clips are set from
 * outside, as the game scene builder does.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource Source;

	public AudioClip Click;

	public AudioClip Buyitem;

	public AudioClip GameOver;

	public AudioClip Finish;

	public AudioClip Blend;

	public void ClickSound()
	{
		Source.PlayOneShot(Click);
	}

	public void BuyitemSound()
	{
		Source.PlayOneShot(Buyitem);
	}

	public void GameOverSound()
	{
		Source.PlayOneShot(GameOver);
	}

	public void FinishSound()
	{
		Source.PlayOneShot(Finish);
	}

	public void BlendSound()
	{
		Source.PlayOneShot(Blend);
	}
}
