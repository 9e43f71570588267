/// <summary>
/// Named values start at 1; default(EnemyType) is 0, NONE.
/// </summary>
public enum EnemyType
{
    Normal = 1,      //Фиолетовый. Если доберётся, то жизни не отнимает
    Fast = 2,        //Зеленый - самый маленький. Ходит быстро. Однако с первого выстрела почти умирает. Минус жизнь, если добежал
    StrongSlow = 3,       //Оранжевый, очень жирный. Ходит медленно.
    FastAndStrong = 4,        //Красный. Ходит быстро,
    Route = 5,
    NONE = 0,
    Default = Normal,
    StrongAndSlow = StrongSlow,
    Strong = 6,
    Slow,
    Boss,
    Healer,
    Armored,
    SMALL,
    MEDIUM,
    LARGE,
    SPIDER
}
