/*
 * Shows a short-lived wave banner. SetEnemies fills in the wave count and two enemy slots, turns
 * the panel on and starts a three-second countdown. Update hides the panel when the countdown runs
 * out, and a new SetEnemies call while the panel is shown starts the countdown again.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewWavePanelController : MonoBehaviour
{
	private void Update()
	{
		// Time.deltaTime is scaled time, so the countdown stands still while the time scale is
		// zero.
		_timer -= Time.deltaTime;
		if (_timer <= 0f)
			Deactivate();
	}

	/// <summary>
	/// Shows two enemy groups with their health; endless mode changes how the wave count reads.
	/// </summary>
	public void SetEnemies(int waveNumber, int maxWaveNumber, EnemyType type1, int health1, EnemyType type2, int health2, bool isEndlessMode = false)
	{
		gameObject.SetActive(true);
		_waveText.text = isEndlessMode ? waveNumber.ToString() : waveNumber + "/" + maxWaveNumber;
		_health1Text.text = health1.ToString();
		_health2Text.text = health2.ToString();
		// The enum value modulo the sprite count picks the icon, so a type past the end of the
		// array wraps around; the array needs at least one sprite.
		_image1.sprite = _enemySprites[(int)type1 % _enemySprites.Length];
		_image2.sprite = _enemySprites[(int)type2 % _enemySprites.Length];
		// A NONE slot hides its whole block, but its image and health text are still filled in
		// above.
		_block1.SetActive(type1 != EnemyType.NONE);
		_block2.SetActive(type2 != EnemyType.NONE);
		_timer = 3f;
	}

	private void Deactivate()
	{
		gameObject.SetActive(false);
	}

	[SerializeField]
	private Text _waveText;

	[SerializeField]
	private Text _health1Text;

	[SerializeField]
	private Text _health2Text;

	[SerializeField]
	private Image _image1;

	[SerializeField]
	private Image _image2;

	[SerializeField]
	private Sprite[] _enemySprites;

	[SerializeField]
	private GameObject _block1;

	[SerializeField]
	private GameObject _block2;

	/// <summary>
	/// Counts down until the panel hides itself.
	/// </summary>
	private float _timer;
}
