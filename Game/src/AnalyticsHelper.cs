/*
 * Each game event becomes one call to AnalyticsManager.Instance.LogCustomEvent, pairing a fixed
 * event name with a single string value. Numbers and bools are converted to text. LevelFail and
 * LevelComplete join several numbers into one labelled string, so the analytics side still
 * receives just one value per event.
 */
using UnityEngine;

public static class AnalyticsHelper
{
	public static void EnableTestMode()
	{
		AnalyticsManager.Instance.LogCustomEvent("TEST_MODE", "on");
	}

	public static void LevelStart(int number)
	{
		AnalyticsManager.Instance.LogCustomEvent("LEVEL_START", number.ToString());
	}

	public static void LevelFail(int number, int wave, int lives)
	{
		// For level 3, wave 5 and 2 lives, the value sent is "3 wave 5 lives 2".
		AnalyticsManager.Instance.LogCustomEvent("LEVEL_FAIL", number + " wave " + wave + " lives " + lives);
	}

	public static void LevelComplete(int number, int lives, int gold)
	{
		AnalyticsManager.Instance.LogCustomEvent("LEVEL_COMPLETE", number + " lives " + lives + " gold " + gold);
	}

	public static void DeveloperRateUsDone(bool result)
	{
		// bool.ToString() yields "True" or "False".
		AnalyticsManager.Instance.LogCustomEvent("DEVELOPER_RATE_US", result.ToString());
	}

	public static void DeveloperCommunityScreenDone(bool result)
	{
		AnalyticsManager.Instance.LogCustomEvent("DEVELOPER_COMMUNITY", result.ToString());
	}

	public static void RateUsClicked(int levelProgress)
	{
		AnalyticsManager.Instance.LogCustomEvent("RATE_US_CLICK", levelProgress.ToString());
	}

	public static void ShareClicked(int levelProgress)
	{
		AnalyticsManager.Instance.LogCustomEvent("SHARE_CLICK", levelProgress.ToString());
	}

	public static void VKButtonClicked()
	{
		AnalyticsManager.Instance.LogCustomEvent("VK_CLICK", "Main Menu");
	}

	public static void InstagramButtonClicked()
	{
		AnalyticsManager.Instance.LogCustomEvent("INSTAGRAM_CLICK", "Main Menu");
	}
}
