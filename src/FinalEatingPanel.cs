/*
 * Shows the finished cake and turns it into a surface the player can eat. Start clones the
 * decorated cake from GameManager under cakeParent and sets up the eating paint object, then timed
 * calls take over. At 0.5 seconds the button panel appears, at 1.2 seconds the screen is captured
 * into tex at the end of a frame, and at 1.3 seconds callEating puts that capture on the paint
 * object and hides the cloned cake. The lock and unlock next buttons show whether any of cakes
 * "3", "4" or "5" is still locked, and PLayAgainLockedButton offers the first locked one.
 */
using UnityEngine;
using System.Collections;

public class FinalEatingPanel : BasePanel
{
	public GameObject cakeParent;
	public unitycoder_EatingPaint.EatingPaint mpaint;
	public GameObject buttonsPanel;
	private Texture2D onScreenCakeImage ;
	public GameObject  unlockNextButton;
	public GameObject lockNextButton;
	public Texture[] frame;
	private Texture2D  tex;
	private void Start ()
	{
		Singleton<SoundManager>.Instance.PlayFinalSound ();
		NGUITools.AddChild (cakeParent,Singleton<GameManager>.Instance.cakeImage);
		mpaint.GetComponent<Renderer>().material.mainTexture =Singleton<GameManager>.Instance.eatingCakeImage;
		mpaint.gameObject.GetComponent<unitycoder_EatingPaint.EatingPaint>().InitializeEverything();	
		mpaint.gameObject.GetComponent<unitycoder_EatingPaint.EatingPaint>().ReadCurrentCustomBrush();
		float screenWidth=GetComponent<UIPanel>().width;
		float screenHeight=GetComponent<UIPanel>().height;		
		// Width scales with the panel's aspect ratio: 720 / (h / w) equals 720 * w / h, so a 1280
		// by 720 panel gives 720 / 0.5625 = 1280 wide by 720 high.
		mpaint.transform.localScale=new Vector3(720.0f/(screenHeight/screenWidth),720f,1.0f );	
		mpaint.enabled=true;	
		// callEating reads tex, so the capture is scheduled 0.1 seconds before it to let the
		// coroutine reach the end of the frame first.
		Invoke ("TakeImage",1.2f);
		Invoke ("callEating",1.3f);  
		Invoke ("OnButtonPanelEnable",0.5f);
		
		GoogleAnalytics.LogScreenView ("FinalScreen");
		// If any one of the three cakes is still locked, the locked button is shown; the unlock
		// button appears only when all three are unlocked.
		if ( Singleton<GameManager>.Instance.selectionCakeDictionary["3"].isLocked || Singleton<GameManager>.Instance.selectionCakeDictionary["4"].isLocked || Singleton<GameManager>.Instance.selectionCakeDictionary["5"].isLocked) {
			unlockNextButton.SetActive (false);
			lockNextButton.SetActive (true);
		} else {
			unlockNextButton.SetActive (true);
			lockNextButton.SetActive (false);
		}
		ShowAd ();
		AdvertisementManager.Instance.firstSessionPlayed = true;
		
	}
	
	 void  ShowAd ()
	{
	
			AdvertisementManager.Instance.ShowAd (eAdsLoop.GAMEOVER);


	}
	private void OnButtonPanelEnable ()
	{
		buttonsPanel.SetActive (true);
	}
	private IEnumerator captureScreen ()
	{
		// Waiting for the end of the frame lets ReadPixels copy the fully rendered frame. The read
		// covers the panel's width and height, rounded up, starting from the bottom-left corner.
		yield return new WaitForEndOfFrame ();
		 
		float width=GetComponent<UIPanel>().width;
		float height=GetComponent<UIPanel>().height;
		tex = new Texture2D(Mathf.CeilToInt(width),Mathf.CeilToInt(height), TextureFormat.ARGB32, false);
		tex.ReadPixels(new Rect (0,0,Mathf.CeilToInt(width),Mathf.CeilToInt(height)), 0, 0);
		tex.Apply();
		
	}
	
	private void callEating ()
	{
		if (onScreenCakeImage != null) {
			Destroy (onScreenCakeImage);
		}
		// After this line, onScreenCakeImage and tex hold the same texture. A later call destroys
		// the old capture before taking the new one, and OnDestroy releases it through tex.
		onScreenCakeImage = tex;
		// Repeats the setup from Start with the captured frame, so the cake with its decorations
		// becomes the surface that gets eaten. cakeParent is hidden because the capture now shows
		// the cake.
		mpaint.GetComponent<Renderer>().material.mainTexture =onScreenCakeImage;
		mpaint.gameObject.GetComponent<unitycoder_EatingPaint.EatingPaint>().InitializeEverything();	
		mpaint.gameObject.GetComponent<unitycoder_EatingPaint.EatingPaint>().ReadCurrentCustomBrush();	
		float screenWidth=GetComponent<UIPanel>().width;
		float screenHeight=GetComponent<UIPanel>().height;	
		mpaint.transform.localScale=new Vector3 (720.0f / (screenHeight / screenWidth), 720f, 1.0f);							
		mpaint.enabled=true;	
		cakeParent.SetActive (false);
		
	}
	public void PLayAgainLockedButton ()
	{
		Singleton<SoundManager>.Instance.PlayButtonSound ();
	
		
		
		// Checks cakes "3", "4" and "5" in that order and prepares the purchase popup for the
		// first locked one. frame[0] to frame[2] follow the same order.
		if (Singleton<GameManager>.Instance.selectionCakeDictionary["3"].isLocked) {
			Singleton<InAppPurchases>.Instance.itemToUnlock= Singleton<GameManager>.Instance.selectionCakeDictionary["3"];
			Singleton<InAppPurchases>.Instance.itemToUnlockText="Pineapple Cake";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=frame[0];
		}
		else if( Singleton<GameManager>.Instance.selectionCakeDictionary["4"].isLocked){
			Singleton<InAppPurchases>.Instance.itemToUnlock= Singleton<GameManager>.Instance.selectionCakeDictionary["4"];
			Singleton<InAppPurchases>.Instance.itemToUnlockText="Blueberry Cake";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=frame[1];
		}
		else if( Singleton<GameManager>.Instance.selectionCakeDictionary["5"].isLocked){
			Singleton<InAppPurchases>.Instance.itemToUnlock= Singleton<GameManager>.Instance.selectionCakeDictionary["5"];
			Singleton<InAppPurchases>.Instance.itemToUnlockText="Mango Cake";
			Singleton<InAppPurchases>.Instance.itemToUnlockTexture=frame[2];
		}
		
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.WatchVideoPopUp);
	}
	private void TakeImage ()
	{
		StartCoroutine (captureScreen ());
	}
	
	private void Update ()
	{
	}
	
	private void OnDestroy ()
	{
		if (tex != null) {
			Destroy (tex);
		}
	}
	
	/// <summary>
	/// PopMenuToState returns to the selection screen or the main menu instead of pushing a new
	/// panel.
	/// </summary>
	public void OnReplayButtonClicked ()
	{	
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		GameNavigationController.Instance.PopMenuToState (GameNavigationController.GameState.SelectionScene);
	}
	
	public void OnHomeButtonClicked ()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		GameNavigationController.Instance.PopMenuToState (GameNavigationController.GameState.MainMenu);
	}
	
	public void OnShareButtonClicked ()
	{
		NativeShare.Instance.ShareScreenshotWithText("Hey, Checkout this awesome game, its just amazing.");	
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
	}
	
	public void OnMoreGamesButtonClicked ()
	{
		Singleton<GameManager>.Instance.ShowMoreApps ();
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
	}
	
	
}
