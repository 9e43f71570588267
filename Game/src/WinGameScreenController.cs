/*
 * Shows the end-of-game screen with level and wave numbers, then reveals the earned stars one by
 * one, each with a tick sound, half a second apart. Setup activates the screen and resets the
 * counters Update reads; unscaled time keeps the reveal running even when the time scale is 0.
 */
using Landetor.Code.Shared.Constants;
using UnityEngine;
using UnityEngine.UI;

public class WinGameScreenController : MonoBehaviour
{
	private void Update()
	{
		if (_starsAnimated >= _starsCount)
			return;
		_timeToNextStar -= Time.unscaledDeltaTime;
		if (_timeToNextStar > 0f)
			return;
		_starsAnimated++;
		_starsPanel.Show(_starsAnimated);
		_soundController.PlaySoundEffect(Sounds.Tick);
		_timeToNextStar = 0.5f;
	}

	public void Setup(int starsCount, int levelNumber, int waveNumber = 0)
	{
		gameObject.SetActive(true);
		_levelText.text = levelNumber.ToString();
		_waveText.text = waveNumber.ToString();
		// The victory label shows only when at least one star was earned.
		_victoryText.SetActive(starsCount > 0);
		_starsCount = starsCount;
		_starsAnimated = 0;
		_timeToNextStar = 0.5f;
		_soundController = SoundController.Instance;
	}

	[SerializeField]
	private ScaleInElementsAnimator _starsPanel;

	[SerializeField]
	private Text _levelText;

	[SerializeField]
	private Text _waveText;

	[SerializeField]
	private GameObject _victoryText;

	private int _starsCount = default;

	private int _starsAnimated = default;

	private float _timeToNextStar = default;

	private SoundController _soundController;
}
