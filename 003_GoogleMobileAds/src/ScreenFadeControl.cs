using UnityEngine;
using UnityEngine.UI;

public class ScreenFadeControl : MonoBehaviour
{
	public Material fadeMaterial;

	/// <summary>
	/// Unity calls this only on a component attached to a Camera, after it renders.
	/// </summary>
	private void OnPostRender()
	{
	}
}
