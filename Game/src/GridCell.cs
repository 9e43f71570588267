/// <summary>
/// A grid cell's state beside its block code: what entered it (a tower in flight build).
/// </summary>
public class GridCell
{
    public BlockType EnterType;
}
