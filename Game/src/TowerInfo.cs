/// <summary>
/// The tower type that an editor block (a tower cell or a weapon block) stands for.
/// </summary>
public class TowerInfo
{
    public TowerTypes tower;
}
