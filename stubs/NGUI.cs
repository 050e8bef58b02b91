// Stand-in for the NGUI library: only the members the game calls. Widgets keep their values;
// nothing is drawn.
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate (prefab);
		go.transform.parent = parent.transform;
		return go;
	}
}

public class UIPanel : MonoBehaviour
{
	public float width { get { return Screen.width; } }
	public float height { get { return Screen.height; } }
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
	public int width, height;
	public void MakePixelPerfect ()
	{
		if (mainTexture != null) {
			width = mainTexture.width;
			height = mainTexture.height;
		}
	}
}

public class UILabel : MonoBehaviour { public string text; }

public class UIButton : MonoBehaviour { public bool isEnabled = true; }

public class UIWrapContent : MonoBehaviour { }

// Moves a factor between 0 and 1 over duration seconds while enabled, then disables itself.
public class UITweener : MonoBehaviour
{
	public float duration = 1, factor;
	int direction = 1;
	public void PlayForward () { direction = 1; enabled = true; }
	public void PlayReverse () { direction = -1; enabled = true; }
	public void ResetToBeginning () { factor = direction > 0 ? 0 : 1; }
	void Update ()
	{
		factor = Mathf.Clamp01 (factor + direction * Time.deltaTime / duration);
		if (factor == (direction > 0 ? 1 : 0)) enabled = false;
	}
}

// Nothing is drawn, so the alpha, colour, position or scale that a tween moves is its factor alone.
public class TweenAlpha : UITweener { }
public class TweenColor : UITweener { }
public class TweenPosition : UITweener { }
public class TweenScale : UITweener { }
