using UnityEngine;
using UnityEngine.UI;

public class WinGameScreenController : MonoBehaviour
{
	private void Update()
	{
	}

	/// <summary>
	/// waveNumber defaults to 0, so a caller with no wave can still show the screen.
	/// </summary>
	public void Setup(int starsCount, int levelNumber, int waveNumber = 0)
	{
	}

	[SerializeField]
	private ScaleInElementsAnimator _starsPanel;

	[SerializeField]
	private Text _levelText;

	[SerializeField]
	private Text _waveText;

	[SerializeField]
	private GameObject _victoryText;

	/// <summary>
	/// Stars are shown one at a time, timed by _timeToNextStar.
	/// </summary>
	private int _starsCount = default;

	private int _starsAnimated = default;

	private float _timeToNextStar = default;

	private SoundController _soundController;
}
