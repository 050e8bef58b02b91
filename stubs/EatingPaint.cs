// Replacement for the unitycoder_EatingPaint asset: a surface centred on the screen, scaled by its
// transform, whose texture loses the brush's shape (alpha 0) where the player taps.
using System;
using System.Linq;
using UnityEngine;

namespace unitycoder_EatingPaint
{
	public class EatingPaint : MonoBehaviour
	{
		public Texture2D customBrush;
		Texture2D surface;
		Color[] brush;

		// Copies the renderer's texture into a writable one that the bites change.
		public void InitializeEverything ()
		{
			Material material = GetComponent<Renderer> ().material;
			Texture2D source = (Texture2D) material.mainTexture;
			surface = new Texture2D (source.width, source.height, TextureFormat.ARGB32, false);
			surface.SetPixels (source.GetPixels ());
			material.mainTexture = surface;
		}

		public void ReadCurrentCustomBrush ()
		{
			brush = customBrush.GetPixels ();
		}

		void Update ()
		{
			if (!Input.GetMouseButtonDown (0)) return;
			Vector3 size = transform.localScale;
			float u = (Input.mousePosition.x - Screen.width / 2f) / size.x + .5f;
			float v = (Input.mousePosition.y - Screen.height / 2f) / size.y + .5f;
			if (u < 0 || u >= 1 || v < 0 || v >= 1) return;
			Color[] pixels = surface.GetPixels ();
			int cx = (int) (u * surface.width) - customBrush.width / 2, cy = (int) (v * surface.height) - customBrush.height / 2;
			for (int y = 0; y < customBrush.height; y++)
				for (int x = 0; x < customBrush.width; x++) {
					int px = cx + x, py = cy + y;
					if (brush [y * customBrush.width + x].a > 0 && px >= 0 && px < surface.width && py >= 0 && py < surface.height)
						pixels [py * surface.width + px].a = 0;
				}
			surface.SetPixels (pixels);
			Console.WriteLine ("eaten: " + pixels.Count (p => p.a == 0) + " pixels");
		}
	}
}
