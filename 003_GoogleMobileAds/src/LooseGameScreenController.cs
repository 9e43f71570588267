using UnityEngine;
using UnityEngine.UI;

public class LooseGameScreenController : MonoBehaviour
{
	[SerializeField]
	private Text _levelText;

	[SerializeField]
	private Text _waveText;

	/// <summary>
	/// waveNumber may be omitted; such calls pass zero as the wave.
	/// </summary>
	public void Setup(int levelNumber, int waveNumber = 0)
	{
	}
}
