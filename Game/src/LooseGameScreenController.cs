/*
 * Shows the game-over panel and fills in its level and wave labels. The wave defaults to 0 when
 * the caller omits it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LooseGameScreenController : MonoBehaviour
{
	[SerializeField]
	private Text _levelText;

	[SerializeField]
	private Text _waveText;

	public void Setup(int levelNumber, int waveNumber = 0)
	{
		gameObject.SetActive(true);
		_levelText.text = levelNumber.ToString();
		_waveText.text = waveNumber.ToString();
	}
}
