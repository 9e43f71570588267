/*
 * Test-level controller whose CloseClicked loads the menu scene; Start and Update do nothing.
 */
using UnityEngine;
using Landetor.Code.Shared.Constants;
using UnityEngine.SceneManagement;

public class TestLevelSceneController : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void CloseClicked()
	{
		SceneManager.LoadScene(Scenes.MenuScene);
	}
}
