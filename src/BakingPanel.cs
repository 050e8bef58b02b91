using UnityEngine;

/// <summary>
/// Baking screen between the ingredients and the icing.
/// </summary>
public class BakingPanel : BasePanel
{
	public void OnNextButtonClicked ()
	{
		Singleton<SoundManager>.Instance.PlaySelectionSound ();
		EmitShineParticles.Instance.EmitTheParticles ();
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.IcingAndDecorationPanel);
	}
}
