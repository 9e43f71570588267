using UnityEngine;

/// <summary>
/// Points are indexed by number. Walkers advance until IsLastMovePoint returns true.
/// </summary>
public interface IMovePointsKeeper
{
    /// <summary>
    /// Returns the world position of the path point with the given number.
    /// </summary>
    Vector3 GetMovePoint(int number);

    /// <summary>
    /// Checks whether the point with the given number is the last point on the path.
    /// </summary>
    bool IsLastMovePoint(int number);

    /// <summary>
    /// Returns the direction towards the last point.
    /// </summary>
    Vector3 GetLastMoveDirection();

    float GetLastMovePointDistance();

    MovePoint GetNextMovePoint(int number);

    int GetPointsCount();

    Vector3 GetNextMovePosition(Vector3 position);

    float GetSpawnArrowScale();

    Vector3[] GetNewMovePoints();
}

public struct MovePoint
{
    public int number;
    public Vector3 position;
}
