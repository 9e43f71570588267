using UnityEngine;

/// <summary>
/// Static class: reporting an event needs no instance or scene object.
/// </summary>
public static class AnalyticsHelper
{
	public static void EnableTestMode()
	{
	}

	public static void LevelStart(int number)
	{
	}

	public static void LevelFail(int number, int wave, int lives)
	{
	}

	/// <summary>
	/// lives is second here but third in LevelFail; all are ints, so swapped arguments still
	/// compile.
	/// </summary>
	public static void LevelComplete(int number, int lives, int gold)
	{
	}

	public static void DeveloperRateUsDone(bool result)
	{
	}

	public static void DeveloperCommunityScreenDone(bool result)
	{
	}

	public static void RateUsClicked(int levelProgress)
	{
	}

	public static void ShareClicked(int levelProgress)
	{
	}

	public static void VKButtonClicked()
	{
	}

	public static void InstagramButtonClicked()
	{
	}
}
