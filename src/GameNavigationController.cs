using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The screen stack: a pushed panel lies over the ones below, which stay active.
/// </summary>
public class GameNavigationController : MonoBehaviour
{
	public enum GameState
	{
		MainMenu,
		SelectionScene,
		IngredientsPanel,
		BakingPanel,
		IcingAndDecorationPanel,
		FinalEatingPanel,
		Store,
		WatchVideoPopUp,
		RateUsPopup,
		PrivacyPolicyPanel,
		DailyBonus
	}

	// One prefab per GameState, in its order.
	public GameObject[] panels;
	private Stack<GameState> states = new Stack<GameState> ();
	private Stack<GameObject> openPanels = new Stack<GameObject> ();

	public static GameNavigationController Instance {
		get { return Singleton<GameNavigationController>.Instance; }
	}
	
	private void Start ()
	{
		PushPanel (GameState.MainMenu);
	}
	
	public void PushPanel (GameState state)
	{
		states.Push (state);
		openPanels.Push (NGUITools.AddChild (gameObject, panels [(int)state]));
	}
	
	public void PopMenu ()
	{
		states.Pop ();
		Destroy (openPanels.Pop ());
	}
	
	public void PopMenuToState (GameState state)
	{
		while (states.Peek () != state) {
			PopMenu ();
		}
	}
}
