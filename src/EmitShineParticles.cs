using UnityEngine;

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
