using UnityEngine;

public class WavesBuilder : IWavesBuilder
{
	private int _currentWaveNumber;

	private Wave _currentWave;

	public WavesBuilder(int level)
	{
		_level = level;
	}

	public int AddWave()
	{
		_currentWaveNumber++;
		_currentWave = CreateWave(_currentWaveNumber);
		return _currentWave.enemiesCount;
	}

	public Wave Get()
	{
		return _currentWave;
	}

	public float GetRepeatTime()
	{
		return Constants.GetEnemySpawnRepeatTime(_currentWave.type);
	}

	public float GetDelayRate()
	{
		return 0f;
	}

	public string GetFriendlyDescription()
	{
		return _currentWave.enemiesCount + " x " + _currentWave.type;
	}

	private int GetEnemiesCount(WaveType waveType)
	{
		return 0;
	}

	private int GetEnemyDamage(WaveType waveType)
	{
		return 0;
	}

	public int GetWavesCount()
	{
		return 0;
	}

	public Wave CreateWave(int waveNumber)
	{
		return default(Wave);
	}

	private int[] GenerateHealthArray(int startGold, float goldPerEnemyHealthAt1Wave, int enemiesPerWave, int startGoldForKill, float goldForKillIncreasePerWave, float goldForKillIncreasePerWaveAfrer20)
	{
		return null;
	}

	private WaveType GetWaveType(int waveNumber)
	{
		return default(WaveType);
	}

	/// <summary>
	/// Upper bound on wave numbers.
	/// </summary>
	public const int c_maxWaveNumber = 100;

	private bool _healthArrayGenerated;

	private int[] _wavesHealthArray;

	/// <summary>
	/// Gold per kill starts at 8 and grows 0.2 per wave, then 0.1 per wave after wave 20.
	/// </summary>
	private const int c_startGoldForKill = 8;

	private const float c_goldForKillIncreasePerWave = 0.2f;

	private const float c_goldForKillIncreasePerWaveAfter20 = 0.1f;

	/// <summary>
	/// Difficulty factors differ before and after wave 15.
	/// </summary>
	private const float c_difficultyCoefficientBefore15 = 0.98f;

	private const float c_difficultyCoefficientAfter15 = 0.983f;

	private const int c_defaultMaxWaveForDifficultyCoefficient = 20;

	private int _level;

	private float _currentGoldPerEnemyHealthAt1Wave;
}
