using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource soundSource;
	public AudioSource loopSource;
	public AudioClip finalSound;
	public AudioClip buttonSound;
	public AudioClip buttonClickSound;
	public AudioClip tapButtonSound;
	public AudioClip selectionSound;

	public void PlayFinalSound ()
	{
		soundSource.PlayOneShot (finalSound);
	}
	public void PlayButtonSound ()
	{
		soundSource.PlayOneShot (buttonSound);
	}
	public void PlayButtonClickSound ()
	{
		soundSource.PlayOneShot (buttonClickSound);
	}
	public void PlayTapButtonSound ()
	{
		soundSource.PlayOneShot (tapButtonSound);
	}
	public void PlaySelectionSound ()
	{
		soundSource.PlayOneShot (selectionSound);
	}
	public void PlayMIxingSound ()
	{
		loopSource.Play ();
	}
	public void StopInGameLoop ()
	{
		loopSource.Stop ();
	}
}
