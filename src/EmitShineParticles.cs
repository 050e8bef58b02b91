using UnityEngine;

/// <summary>
/// The shine burst played when the player goes on to the next step.
/// </summary>
public class EmitShineParticles : MonoBehaviour
{
	public static EmitShineParticles Instance {
		get { return Singleton<EmitShineParticles>.Instance; }
	}
	
	public void EmitTheParticles ()
	{
		GetComponent<ParticleSystem> ().Play ();
	}
}
