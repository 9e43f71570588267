/// <summary>
/// Names the movement modes a bullet can use: Default, Rocket and AutoRocket.
/// </summary>
public enum BulletMoveType
{
    Default,
    Rocket,
    AutoRocket
}
