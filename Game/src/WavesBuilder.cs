/*
 * Builds a level's waves one at a time: AddWave creates the wave for the builder's counter and
 * advances it, and Get and the other getters read that last wave. Enemy health comes from a
 * 100-entry table built on the first CreateWave from the level's start gold.
 */
using UnityEngine;

public class WavesBuilder : IWavesBuilder
{
	private int _currentWaveNumber;

	private Wave _currentWave;

	public WavesBuilder(int level)
	{
		_level = level;
		_currentGoldPerEnemyHealthAt1Wave = 1f;
	}

	/// <summary>
	/// GameController.StartGame adds wave 0 before its first StartNextWave adds wave 1; CreateWave
	/// gives wave 0 the first wave's values, so the waves played follow the HUD's wave numbers.
	/// </summary>
	public int AddWave()
	{
		_currentWave = CreateWave(_currentWaveNumber);
		_currentWaveNumber++;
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
		// Reads the builder's counter, not the wave being made, and CreateWave runs before the
		// counter moves: at counter 4, Default gives 5 + 2 = 7 and other types 5 + 1 = 6.
		return waveType == WaveType.Default ? 5 + _currentWaveNumber / 2 : 5 + _currentWaveNumber / 3;
	}

	private int GetEnemyDamage(WaveType waveType)
	{
		return Constants.GetEnemyDamage(Constants.ConvertWaveTypeToEnemyType(waveType));
	}

	public int GetWavesCount()
	{
		// Endless mode offers all 100 waves; otherwise there are 20.
		return LevelsKeeper.Instance.IsEndlessMode() ? c_maxWaveNumber : c_defaultMaxWaveForDifficultyCoefficient;
	}

	public Wave CreateWave(int waveNumber)
	{
		if (!_healthArrayGenerated)
		{
			// Built once; the counter is 0 on the first AddWave, so the table assumes 5 enemies
			// for every wave.
			_wavesHealthArray = GenerateHealthArray(Constants.GetStartGold(_level), _currentGoldPerEnemyHealthAt1Wave, GetEnemiesCount(WaveType.Default), c_startGoldForKill, c_goldForKillIncreasePerWave, c_goldForKillIncreasePerWaveAfter20);
			_healthArrayGenerated = true;
		}
		// Numbers above 100 stay at 100, keeping the health index within the table.
		var wave = Mathf.Clamp(waveNumber, 1, c_maxWaveNumber);
		var type = GetWaveType(wave);
		var count = GetEnemiesCount(type);
		// Kill reward is 8, plus 0.2 per wave up to 20, plus 0.1 per wave past 20; wave 25 gives 8
		// + 4 + 0.5 = 12.5, truncated to 12.
		return new Wave
		{
			number = wave,
			type = type,
			enemiesCount = count,
			defaultEnemiesCount = count,
			SmallBotCount = count,
			enemyHealth = _wavesHealthArray[wave - 1],
			enemyPrice = (int)(c_startGoldForKill + Mathf.Min(wave, 20) * c_goldForKillIncreasePerWave + Mathf.Max(wave - 20, 0) * c_goldForKillIncreasePerWaveAfter20),
			enemyDamage = GetEnemyDamage(type)
		};
	}

	/// <summary>
	/// Health of one enemy per wave: the gold the player can have spent by that wave, spread over the wave's enemies
	/// and lowered by the difficulty factor.
	/// </summary>
	private int[] GenerateHealthArray(int startGold, float goldPerEnemyHealthAt1Wave, int enemiesPerWave, int startGoldForKill, float goldForKillIncreasePerWave, float goldForKillIncreasePerWaveAfrer20)
	{
		var healths = new int[c_maxWaveNumber];
		float gold = startGold;
		for (int i = 0; i < c_maxWaveNumber; i++)
		{
			// The factor compounds with the index and switches base at index 15; index 10 gives
			// 0.98^10 ≈ 0.82.
			var coefficient = Mathf.Pow(i < 15 ? c_difficultyCoefficientBefore15 : c_difficultyCoefficientAfter15, i);
			// Floored at 1; with a start gold of 100 and 5 enemies, index 0 gives 100 / 5 = 20.
			healths[i] = Mathf.Max(1, (int)(gold * goldPerEnemyHealthAt1Wave * coefficient / enemiesPerWave));
			// Uses wave number i + 1, so the gold added matches CreateWave's kill reward for that
			// wave.
			gold += enemiesPerWave * (startGoldForKill + Mathf.Min(i + 1, 20) * goldForKillIncreasePerWave + Mathf.Max(i - 19, 0) * goldForKillIncreasePerWaveAfrer20);
		}
		return healths;
	}

	private WaveType GetWaveType(int waveNumber)
	{
		// Multiples of 5 are Strong before multiples of 3 are Fast: 15 is Strong, 9 Fast, 7
		// Default.
		return waveNumber % 5 == 0 ? WaveType.Strong : waveNumber % 3 == 0 ? WaveType.Fast : WaveType.Default;
	}

	public const int c_maxWaveNumber = 100;

	private bool _healthArrayGenerated;

	private int[] _wavesHealthArray;

	private const int c_startGoldForKill = 8;

	private const float c_goldForKillIncreasePerWave = 0.2f;

	private const float c_goldForKillIncreasePerWaveAfter20 = 0.1f;

	private const float c_difficultyCoefficientBefore15 = 0.98f;

	private const float c_difficultyCoefficientAfter15 = 0.983f;

	private const int c_defaultMaxWaveForDifficultyCoefficient = 20;

	private int _level;

	private float _currentGoldPerEnemyHealthAt1Wave;
}
