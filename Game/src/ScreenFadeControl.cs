/*
 * After the camera renders, draws a full-screen quad in LoadOrtho's 0 to 1 coordinates, tinted
 * with the material's color, to overlay the frame for fades.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFadeControl : MonoBehaviour
{
	public Material fadeMaterial;

	private void OnPostRender()
	{
		this.fadeMaterial.SetPass(0);
		GL.PushMatrix();
		GL.LoadOrtho();
		GL.Begin(GL.QUADS);
		GL.Color(this.fadeMaterial.color);
		GL.Vertex3(0f, 0f, 0f);
		GL.Vertex3(1f, 0f, 0f);
		GL.Vertex3(1f, 1f, 0f);
		GL.Vertex3(0f, 1f, 0f);
		GL.End();
		GL.PopMatrix();
	}
}
