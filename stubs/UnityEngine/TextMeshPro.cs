// Stand-in for TextMesh Pro, a Unity package (not the package itself): a text label drawn by its renderer.
using UnityEngine;

namespace TMPro
{
	public class TextMeshPro : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Renderer renderer => GetComponent<Renderer>();
		public void SetText(string text) { this.text = text; }
	}
}
