/*
 * Stores a path's move points by number in a growable array and answers queries about the next,
 * last and total points.
 */
using System;
using UnityEngine;

public class PathFinder : IMovePointsKeeper
{
    private Vector3[] _movePointPositions;

    private int _maxNumber;

    public void AddMovePoint(Vector3 position, int number)
    {
        if (this._movePointPositions == null || this._movePointPositions.Length <= number)
        {
            // Grows to number + 1 slots; skipped numbers stay at Vector3.zero and still count in
            // GetPointsCount.
            Array.Resize(ref this._movePointPositions, number + 1);
        }
        this._movePointPositions[number] = position;
        this._maxNumber = Math.Max(this._maxNumber, number);
    }

    public Vector3 GetMovePoint(int number)
    {
        return this._movePointPositions[number];
    }

    public Vector3 GetLastMoveDirection()
    {
        // Needs at least two points. For last points (0, 0, 0) then (0, 2, 0) this gives (0, 1,
        // 0), and GetLastMovePointDistance gives 2.
        return (this._movePointPositions[this._maxNumber] - this._movePointPositions[this._maxNumber - 1]).normalized;
    }

    public bool IsLastMovePoint(int number)
    {
        return number == this._maxNumber;
    }

    public float GetLastMovePointDistance()
    {
        return Vector3.Distance(this._movePointPositions[this._maxNumber], this._movePointPositions[this._maxNumber - 1]);
    }

    /// <summary>
    /// The point after number; -1 gives the first point and the last point is its own next.
    /// </summary>
    public MovePoint GetNextMovePoint(int number)
    {
        var next = Math.Min(number + 1, this._maxNumber);
        return new MovePoint { number = next, position = this._movePointPositions[next] };
    }

    public int GetPointsCount()
    {
        return this._maxNumber + 1;
    }

    public Vector3 GetNextMovePosition(Vector3 position)
    {
        // Finds the first point equal to position; an unknown position gives -1 and thus point 0.
        var index = Array.IndexOf(this._movePointPositions, position);
        return this._movePointPositions[Math.Min(index + 1, this._maxNumber)];
    }

    public float GetSpawnArrowScale()
    {
        return 1f;
    }

    public Vector3[] GetNewMovePoints()
    {
        // Vector3 is a struct, so the copy can be changed without touching the stored points.
        return (Vector3[])this._movePointPositions.Clone();
    }
}
