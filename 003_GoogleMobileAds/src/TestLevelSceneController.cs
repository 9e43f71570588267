using UnityEngine;

public class TestLevelSceneController : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Handles the close button of this test scene.
	/// </summary>
	public void CloseClicked()
	{
	}
}
