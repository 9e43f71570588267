/// <summary>
/// None is 0, so an unset TowerTypes field reads as no tower.
/// </summary>
public enum TowerTypes
{
    None,       // Несуществует (например, этап, когда башни нет, но она почему-то отображается)
    Simple,     // Простая
    Rocket,      // Ракетная
    Laser,      // Лазерная
    Upgrade,     // Усиливающая другие башни в определённом диапазоне
    Energy,
    NONE = None,
    Bow = Simple,
    RocketTurret = Rocket,
    Prism = Laser,
    TeslaCoil = Energy,
    Canon,
    Sniper,
    Vulcan,
    Mortar,
    Flamethrower,
    PoisonSyringe
}
