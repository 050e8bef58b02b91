/*
 * Handles the main menu buttons: each one plays a click sound and pushes a panel through
 * GameNavigationController, and the sound button mutes or unmutes all audio.
 */
using UnityEngine;

public class MainMenuPanel : BasePanel
{

	public GameObject musicOn;
	public GameObject musicOff;
	
	
	private void Start ()
	{
		
		// The banner is hidden here; the selection screen shows it again in its own Start.
		AdvertisementManager.Instance.HideBannerAd ();
		
		
		
		GoogleAnalytics.LogScreenView ("MainMenu");
	}
	public void OnClickPrivacyPolicy()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.PrivacyPolicyPanel);	
	}
	public void OnClickPlay ()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.SelectionScene);	
	}
	
	public void OnClickMoreGames ()
	{
		Singleton<GameManager>.Instance.ShowMoreApps ();
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
	}
	
	public void OnClickFeedBack ()
	{
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.RateUsPopup);	
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
	}
	
	public void SoundOnBtnCallBack ()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		// Only a volume of exactly 0 counts as muted, and any other value is set to 0. musicOn and
		// musicOff then show the new state.
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
			musicOff.SetActive (false);
			musicOn.SetActive (true);	
						
		} else {
			AudioListener.volume = 0;
			musicOff.SetActive (true);
			musicOn.SetActive (false);
			
			
		
		}
		
	}
	public void OnClickDailyBonus ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.DailyBonus);
	}
	
	public void OnClickStore ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.Store);
	}
}
