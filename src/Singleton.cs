using UnityEngine;

/// <summary>
/// The one T in the scene, or a new GameObject with a T when the scene has none.
/// </summary>
public class Singleton<T> where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = Object.FindObjectOfType<T> ();
			}
			if (instance == null) {
				instance = new GameObject (typeof(T).Name).AddComponent<T> ();
			}
			return instance;
		}
	}
}
