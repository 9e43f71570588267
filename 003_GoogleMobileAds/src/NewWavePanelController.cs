using UnityEngine;
using UnityEngine.UI;

public class NewWavePanelController : MonoBehaviour
{
	private void Update()
	{
	}

	/// <summary>
	/// Shows two enemy groups with their health; endless mode changes how the wave count reads.
	/// </summary>
	public void SetEnemies(int waveNumber, int maxWaveNumber, EnemyType type1, int health1, EnemyType type2, int health2, bool isEndlessMode = false)
	{
	}

	private void Deactivate()
	{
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
