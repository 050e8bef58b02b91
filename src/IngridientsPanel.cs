/*
 * Runs the mixing step. One drag on the mixer fades in the ingredients, tints the mixture and
 * starts a stirring loop in which OnMixer1 and OnMixer2 call each other every 0.98 seconds. After
 * 7 seconds OnMixerFinished stops the loop and shows the next button.
 */
using UnityEngine;

public class IngridientsPanel : BasePanel
{
	
	public GameObject mixer;
	public TweenAlpha[] ingrideintsInBowl;
	public TweenColor mixture;
	public GameObject  nextButton;
	public GameObject mixerGesture;
	
	
	private void Start ()
	{
		GoogleAnalytics.LogScreenView ("IngridientsScreen");
	}
	
	private void Update ()
	{
	}
	
	public void OnMixerDrag ()
	{
		// Disabling the collider stops a second drag from starting another loop and another 7
		// second timer.
		mixer.GetComponent<BoxCollider>().enabled=false;
		for (int i = 0; i < ingrideintsInBowl.Length; i++) {
			ingrideintsInBowl [i].PlayForward ();
		}
		mixture.PlayForward ();
		mixerGesture.SetActive (false);
		Singleton<SoundManager>.Instance.PlayMIxingSound ();
		Invoke ("OnMixerFinished", 7f);
		OnMixer1 ();
	}
	private void OnMixer1 ()
	{
		// These indexes depend on the order of the tween components on the mixer; OnMixer2 uses
		// the other position tween and scale tween.
		mixer.GetComponents<TweenPosition>()[0].ResetToBeginning ();
		mixer.GetComponents<TweenPosition> ()[0].PlayForward ();
		mixer.GetComponents<TweenScale> ()[1].ResetToBeginning ();
		mixer.GetComponents<TweenScale> ()[1].PlayForward ();
		Invoke ("OnMixer2", .98f);
	}
	private void OnMixer2 ()
	{
		mixer.GetComponents<TweenPosition> ()[1].ResetToBeginning ();
		mixer.GetComponents<TweenPosition> ()[1].PlayForward ();
		mixer.GetComponents<TweenScale>()[2].ResetToBeginning();
		mixer.GetComponents<TweenScale> ()[2].PlayForward ();
		Invoke ("OnMixer1", .98f);
	}
	
	private void OnMixerFinished ()
	{
		// CancelInvoke with no argument drops every pending Invoke on this component, and that is
		// what ends the OnMixer1/OnMixer2 cycle.
		CancelInvoke ();
		nextButton.SetActive (true);
		Singleton<SoundManager>.Instance.StopInGameLoop ();
	}
	public void OnNextButtonClicked ()
	{
		Singleton<SoundManager>.Instance.PlaySelectionSound ();
		EmitShineParticles.Instance.EmitTheParticles ();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.BakingPanel);
	}
}
