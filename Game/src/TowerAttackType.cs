/// <summary>
/// Only this assembly can use it. None is 0, the default value.
/// </summary>
internal enum TowerAttackType
{
    None,       // Не атакует
    Simple,         // Просто
    Electro,
    Laser
}
