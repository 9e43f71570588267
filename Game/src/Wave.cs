/// <summary>
/// A value type, so a Wave is copied on assignment. A default Wave has type 0, which is not a named
/// WaveType.
/// </summary>
public struct Wave {

    public int number;      // Номер волны в массиве волн
    /* Сколько будет врагов: type ? 4 врага дефолтных + 1 враг + 1 враг каждые 3 волны : 5 врагов + 1 враг каждые 2 волны
     * enemiesCount - это значение, которого хватает на спавн.
     * defaultEnemiesCount - тут что-то поинтереснее. В основном для отображения
     * Пример: 13 волна. 4 врага + 1 норм + 1 норм (если делить на 3 и отбросить остаток) = 6. Но у нас 4 врага default,
     * значит, что мы будем спавнить 2 врага каждые 3 момента (сделал так)*/
    public int enemiesCount;        // Сколько врагов вызывается за всю волну  
    /// <summary>
    /// It can differ from enemiesCount, which is the count that actually spawns.
    /// </summary>
    public int defaultEnemiesCount;        // Сколько врагов вызывается за всю волну  


    public int enemyHealth;     // Затронули врага. Он отвечает. (Жизни врага)
    public int enemyPrice;      // Ответил врагу. Получаем свое.
    public int enemyDamage;     // Должен был убить башню. Не убил. Пройдешь? (Урон. Высчитывается только если вражина сбежал)

    /// <summary>
    /// Reading this as EnemyType by casting the int does not work, because the numbers differ.
    /// </summary>
    public WaveType type;       // На какого же врага грешить?

    public int SmallBotCount;
    public int MediumBotCount;
    public int LargeBotCount;
    public int SpiderCount;

    public float AppearingRate;
    public float DelayRate;
    public float DelayRateFromMinToMax;
};


/// <summary>
/// Slow takes 3 here, so StrongSlow is 4 and FastAndStrong is 5. In EnemyType those members are 3
/// and 4.
/// </summary>
public enum WaveType
{
    Normal = 1,     // Фиолетовый. Если доберётся, то жизни не отнимает
    Fast,           // Зеленый - самый маленький. Ходит быстро. Однако с первого выстрела почти умирает. Минус жизнь, если добежал
    Slow,           // (ПОКА НЕ ИСПОЛЬЗУЕТСЯ) Розовый, достаточно маленький. Ходит очень медленно. Минус жизни, если добежал
    StrongSlow,     // Оранжевый, очень жирный. Ходит медленно.
    FastAndStrong,          // Красный. Ходит быстро,
    Route,           // Враг с альтернативным передвижением
    Default = Normal,
    StrongAndSlow = StrongSlow,
    Strong = 7,
    Boss,
    Healer,
    Armored
}
