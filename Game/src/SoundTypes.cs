/// <summary>
/// Sound identifiers; CrystallCollected is 0 and BigLightning follows as 1.
/// </summary>
public enum SoundTypes{
    CrystallCollected = 0,
    BigLightning,
}
