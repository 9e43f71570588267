/*
 * Static gameplay tuning for a tower-defence game. It maps wave and enemy types to speed, health,
 * damage and spawn-interval factors, and it tabulates start gold plus the star and level
 * thresholds that unlock levels, towers and upgrades. It also picks store links by runtime
 * platform. EnemyBuilder in this document multiplies the wave-level and enemy-level factors
 * together. The only mutable state is the static FingerOffset, which DragButton reads.
 */
using System;
using UnityEngine;

public class Constants
{
    public const string IOS_APP_LINK = "";
    public const string ANDROID_APP_LINK = "https://play.google.com/store/apps/details?id=com.example.minitd3";

    public const string VK_GROUP_LINK = "https://vk.com/examplestudio";
    public const string INSTAGRAM_LINK = "http://instagram.com/examplestudio";
    public const string SOUNDCLOUD_LINK = "https://soundcloud.com/example-composer/sets/mini-td-3-ost";

    public const string IOS_MINI_TD_APP_LINK = "https://itunes.apple.com/app/id0000000000";
    public const string ANDROID_MINI_TD_APP_LINK = "https://play.google.com/store/apps/details?id=com.example.minitd";

    public const string IOS_MINI_TD_2_APP_LINK = "TODO";
    public const string ANDROID_MINI_TD_2_APP_LINK = "https://play.google.com/store/apps/details?id=com.example.minitd2";

    public const string IOS_SKY_TD_APP_LINK = "TODO";
    public const string ANDROID_SKY_TD_APP_LINK = "https://play.google.com/store/apps/details?id=com.example.skytd";

    public const float DEFAULT_ENEMY_SPEED = 1.3f;
    public const float FAST_ENEMY_SPEED_MULTIPLER = 2.65f;
    public const float STRONG_SLOW_ENEMY_SPEED_MULTIPLER = 0.7f;
    public const float FAST_AND_STRONG_ENEMY_SPEED_MULTIPLER = 1.5f;

    public const float DEFAULT_ENEMY_SPAWN_REPEAT_TIME = 0.6f;
    public const float FAST_ENEMY_SPAWN_REPEAT_TIME = 1f;
    public const float STRONG_FAST_ENEMY_SPAWN_REPEAT_TIME = 0.9f;
    public const float SLOW_ENEMY_SPAWN_REPEAT_TIME = 1.85f;
    public const float BOSS_ENEMY_SPAWN_REPEAT_TIME = 1.5f;

    public const int MAX_LEVEL_MOVE_POINTS_COUNT = 40;

    public const int LEVELS_COUNT = 100;
    public const int DEVELOPED_LEVELS_COUNT = 100;
    public const int LIVES_COUNT = 20;
    public const int LIVES_COUNT_ENDLESS = 10;
    public const int SURVIVAL_LEVELS_COUNT = 20;
    public const int LEVEL_FINISHED_TO_START_SHOW_AD = 4;
    public const int LEVEL_FINISHED_TO_SHOW_DEVELOPER_RATE_US = 20;
    public const int LEVEL_FINISHED_TO_SHOW_DEVELOPER_COMMUNITY_JOIN = 90;

    public const float SLOW_DURATION = 0.1f;
    public const float SLOW_RATIO = 0.6f;
    public const int LIGHTNING_ABILITY_PRICE = 25;

    /// <summary>
    /// Each listed wave type maps to the enemy type of the same name; Armored and any unlisted
    /// value fall through to Armored.
    /// </summary>
    public static EnemyType ConvertWaveTypeToEnemyType(WaveType type)
    {
        switch (type)
        {
            case WaveType.Default: return EnemyType.Default;
            case WaveType.Fast: return EnemyType.Fast;
            case WaveType.Strong: return EnemyType.Strong;
            case WaveType.Slow: return EnemyType.Slow;
            case WaveType.Boss: return EnemyType.Boss;
            case WaveType.Healer: return EnemyType.Healer;
            case WaveType.FastAndStrong: return EnemyType.FastAndStrong;
            case WaveType.StrongAndSlow: return EnemyType.StrongAndSlow;
            case WaveType.Armored:
            default: return EnemyType.Armored;
        }
    }

    /// <summary>
    /// Wave-level speed factor, multiplied by EnemyBuilder with GetEnemySpeedMultipler's per-enemy
    /// factor. Boss and Healer waves are slowed here although the enemy factor gives those types 1;
    /// Default, Armored, StrongAndSlow and unlisted waves get 1.
    /// </summary>
    public static float GetWaveSpeedMultipler(WaveType type)
    {
        switch (type)
        {
            case WaveType.Fast: return FAST_ENEMY_SPEED_MULTIPLER;
            case WaveType.Strong:
            case WaveType.Boss:
            case WaveType.Healer:
            case WaveType.Slow: return STRONG_SLOW_ENEMY_SPEED_MULTIPLER;
            case WaveType.FastAndStrong: return FAST_AND_STRONG_ENEMY_SPEED_MULTIPLER;
            default: return 1;
        }
    }

    public static float GetEnemySpeedMultipler(EnemyType type)
    {
        switch(type)
        {
            case EnemyType.Fast: return FAST_ENEMY_SPEED_MULTIPLER;
            case EnemyType.Strong:
            case EnemyType.Slow: return STRONG_SLOW_ENEMY_SPEED_MULTIPLER;
            case EnemyType.FastAndStrong: return FAST_AND_STRONG_ENEMY_SPEED_MULTIPLER;
            default: return 1;
        }
    }

    /// <summary>
    /// A wave of a single enemy gets a far larger multiplier than the same type in a bigger wave:
    /// Strong yields 11 when waveEnemiesCount is 1 but 1 otherwise. StrongAndSlow is also raised in
    /// bigger waves, at 6.8. Types outside the switch get 1.
    /// </summary>
    public static float GetEnemyHealthMultipler(EnemyType type, int waveEnemiesCount)
    {
        switch (type)
        {
            case EnemyType.Default:
            case EnemyType.Fast:
            case EnemyType.Slow:
                if (waveEnemiesCount == 1)
                    return 4;
                return 1;
            case EnemyType.Strong:
            case EnemyType.Boss:
            case EnemyType.Healer:
            case EnemyType.FastAndStrong:
                if (waveEnemiesCount == 1)
                    return 11;
                return 1f;
            case EnemyType.StrongAndSlow:
                if (waveEnemiesCount == 1)
                    return 13;
                return 6.8f;
            case EnemyType.Armored:
                if(waveEnemiesCount == 1)
                    return 5;
                return 1;
        }
        return 1;
    }

    public static int GetEnemyDamage(EnemyType type)
    {
        if (type == EnemyType.Boss)
            return 2;
        return 1;
    }

    /// <summary>
    /// Slow and StrongAndSlow share the longest interval. Default, Strong, Healer, Armored and
    /// unlisted types use the 0.6 default.
    /// </summary>
    public static float GetEnemySpawnRepeatTime(WaveType type)
    {
        switch (type)
        {
            case WaveType.Fast: return FAST_ENEMY_SPAWN_REPEAT_TIME;
            case WaveType.FastAndStrong: return STRONG_FAST_ENEMY_SPAWN_REPEAT_TIME;
            case WaveType.Slow:
            case WaveType.StrongAndSlow: return SLOW_ENEMY_SPAWN_REPEAT_TIME;
            case WaveType.Boss: return BOSS_ENEMY_SPAWN_REPEAT_TIME;
            default: return DEFAULT_ENEMY_SPAWN_REPEAT_TIME;
        }
    }

    /// <summary>
    /// Each hard-coded value for levels 1 to 21 equals the difference of consecutive totals, e.g.
    /// 193 = 2660 - 2467 for level 21. From level 22 the difference is computed: 2860 - 2660 = 200.
    /// </summary>
    public static int GetStartGold(int level)
    {
        if (level == 1) return 40;
        if (level == 2) return 45;
        if (level == 3) return 50;
        if (level == 4) return 55;
        if (level == 5) return 60;
        if (level == 6) return 100;
        if (level == 7) return 104;
        if (level == 8) return 108;
        if (level == 9) return 112;
        if (level == 10) return 116;
        if (level == 11) return 120;
        if (level == 12) return 157;
        if (level == 13) return 161;
        if (level == 14) return 165;
        if (level == 15) return 169;
        if (level == 16) return 173;
        if (level == 17) return 177;
        if (level == 18) return 181;
        if (level == 19) return 185;
        if (level == 20) return 189;
        if (level == 21) return 193;
        // Past level 39 every level yields the 870 of level 39.
        return GetTotalStartGold(level) - GetTotalStartGold(level - 1);
    }

    /// <summary>
    /// Running sum of start gold, listed up to level 39 and then growing by 870 per level, so level
    /// 41 gives 12312 + 2 * 870 = 14052. Levels below 1 also reach the formula and come out
    /// negative.
    /// </summary>
    public static int GetTotalStartGold(int level)
    {
        if (level == 1) return 40;
        if (level == 2) return 85;
        if (level == 3) return 135;
        if (level == 4) return 190;
        if (level == 5) return 250;
        if (level == 6) return 350;
        if (level == 7) return 454;
        if (level == 8) return 562;
        if (level == 9) return 674;
        if (level == 10) return 790;
        if (level == 11) return 910;
        if (level == 12) return 1067;
        if (level == 13) return 1228;
        if (level == 14) return 1393;
        if (level == 15) return 1562;
        if (level == 16) return 1735;
        if (level == 17) return 1912;
        if (level == 18) return 2093;
        if (level == 19) return 2278;
        if (level == 20) return 2467;
        if (level == 21) return 2660;
        if (level == 22) return 2860;
        if (level == 23) return 3067;
        if (level == 24) return 3287;
        if (level == 25) return 3523;
        if (level == 26) return 3788;
        if (level == 27) return 4096;
        if (level == 28) return 4462;
        if (level == 29) return 4888;
        if (level == 30) return 5372;
        if (level == 31) return 5929;
        if (level == 32) return 6637;
        if (level == 33) return 7387;
        if (level == 34) return 8159;
        if (level == 35) return 8951;
        if (level == 36) return 9762;
        if (level == 37) return 10592;
        if (level == 38) return 11442;
        if (level == 39) return 12312;

        return 12312 + (level - 39) * 870;
    }

    /// <summary>
    /// Any level number above 20 earns 4 stars whatever the wave count. Otherwise 100, 75, 50 and
    /// 25 waves give 4, 3, 2 and 1 stars, and levels 13 to 20 also get 1 star from 10 waves. For
    /// example, level 15 with 12 waves gives 1, and level 10 with 12 waves gives 0.
    /// </summary>
    public static int GetStarsCountForEndlessLevel(int number, int wavesNumber)
    {
        if (wavesNumber >= 100 || number > 20)
            return 4;
        else if (wavesNumber >= 75)
            return 3;
        else if (wavesNumber >= 50)
            return 2;
        else if (wavesNumber >= 25)
            return 1;
        else if (wavesNumber >= 10 && number > 12)
            return 1;

        return 0;
    }

    public static int GetStarsNeededForLevel(int number)
    {
        // Half of number + 1, rounded up: level 1 needs 1 star, levels 2 and 3 need 2, and level 4
        // needs 3.
        return (int)Math.Ceiling((number + 1) / 2f);
    }

    public static int GetStarsNeededForTower(int number)
    {
        if (number == 0)
            return 0;
        // Tower 1 therefore needs 12 stars.
        return (11 + number);
    }

    public static int GetLevelNeededForTower(int number)
    {
        if (number == 0)
            return 0;
        // For any positive number the 16 * number term wins, because the first term is at most 9 +
        // 2.35n rounded up to a multiple of 4. Tower 1 gives max(12, 16) = 16, and tower 2 gives
        // max(16, 32) = 32.
        return (int)Math.Max(Math.Ceiling((9 + 2.35f * number) / 4f) * 4, 16 * number);
    }

    /// <summary>
    /// Level 5 gives 1 and level 6 gives 2, because the extra tower is added only above level 5;
    /// level 8 gives 3.
    /// </summary>
    public static int GetTowerOpened(int level)
    {
        if (level <= 5)
            return level / 4;
        return level / 4 + 1;
    }

    /// <summary>
    /// The values come in runs that do not rise with the number: upgrade 9 needs level 48 but
    /// upgrade 10 needs 34. Zero and any number outside 1 to 32 yield 1.
    /// </summary>
    public static int GetLevelNeededForTowerUpgrade(int number)
    {
        if (number == 1)
            return 8;
        if (number == 2)
            return 12;
        if (number == 3)
            return 16;
        if (number == 4)
            return 20;
        if (number == 5)
            return 25;

        if (number == 6)
            return 39;
        if (number == 7)
            return 42;
        if (number == 8)
            return 45;
        if (number == 9)
            return 48;

        if (number == 10)
            return 34;
        if (number == 11)
            return 36;
        if (number == 12)
            return 38;

        if (number == 13)
            return 49;
        if (number == 14)
            return 51;
        if (number == 15)
            return 53;
        if (number == 16)
            return 55;
        if (number == 17)
            return 57;

        if (number == 18)
            return 66;
        if (number == 19)
            return 68;
        if (number == 20)
            return 70;

        if (number == 21)
            return 59;
        if (number == 22)
            return 61;
        if (number == 23)
            return 63;
        if (number == 24)
            return 65;

        if (number == 25)
            return 88;
        if (number == 26)
            return 90;
        if (number == 27)
            return 92;
        if (number == 28)
            return 94;

        if (number == 29)
            return 74;
        if (number == 30)
            return 76;
        if (number == 31)
            return 78;
        if (number == 32)
            return 80;

        return 1;
    }

    /// <summary>
    /// Every platform other than Android, the editor included, gets the iOS link; the three link
    /// getters below follow the same rule.
    /// </summary>
    public static string GetCurrentPlatformAppLink()
    {
        if (Application.platform == RuntimePlatform.Android)
            return ANDROID_APP_LINK;
        return IOS_APP_LINK;
    }

    public static string GetCurrentPlatformMiniTDLink()
    {
        if (Application.platform == RuntimePlatform.Android)
            return ANDROID_MINI_TD_APP_LINK;
        return IOS_MINI_TD_APP_LINK;
    }

    public static string GetCurrentPlatformMiniTD2Link()
    {
        if (Application.platform == RuntimePlatform.Android)
            return ANDROID_MINI_TD_2_APP_LINK;
        return IOS_MINI_TD_2_APP_LINK;
    }

    public static string GetCurrentPlatformSkyTDLink()
    {
        if (Application.platform == RuntimePlatform.Android)
            return ANDROID_SKY_TD_APP_LINK;
        return IOS_SKY_TD_APP_LINK;
    }

    /// <summary>
    /// DragButton scales this by the camera's pixel height over 1136 before shifting the pointer.
    /// It is a mutable static, so any change affects every drag.
    /// </summary>
    public static Vector3 FingerOffset = new Vector3(0f, -0.6f, 0f);
}
