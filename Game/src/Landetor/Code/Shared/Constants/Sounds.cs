namespace Landetor.Code.Shared.Constants
{
    /// <summary>
    /// Sound effects; SoundController keeps one clip per member, in this order.
    /// </summary>
    public enum Sounds
    {
        EnemyDie,
        HitCastle,
        LevelCompleted,
        SwitchSpeed,
        Tick,
        TowerBuild,
        Tower_sell,
        Tower_upgrade
    }
}
