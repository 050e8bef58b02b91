using UnityEngine;

public class BakingPanel : BasePanel
{
	public void OnNextButtonClicked ()
	{
		Singleton<SoundManager>.Instance.PlaySelectionSound ();
		EmitShineParticles.Instance.EmitTheParticles ();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.IcingAndDecorationPanel);
	}
}
