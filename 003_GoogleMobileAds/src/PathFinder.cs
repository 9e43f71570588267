using System;
using UnityEngine;

public class PathFinder : IMovePointsKeeper
{
    private Vector3[] _movePointPositions;

    private int _maxNumber;

    public void AddMovePoint(Vector3 vec, int number)
    {
        if (this._movePointPositions == null || this._movePointPositions.Length <= number)
        {
            Array.Resize(ref this._movePointPositions, number + 1);
        }
        this._movePointPositions[number] = vec;
        this._maxNumber = Math.Max(this._maxNumber, number);
    }

    public Vector3 GetMovePoint(int number)
    {
        return this._movePointPositions[number];
    }

    public Vector3 GetLastMoveDirection()
    {
        return (this._movePointPositions[this._maxNumber] - this._movePointPositions[this._maxNumber - 1]).normalized;
    }

    public bool IsLastMovePoint(int number)
    {
        return number == this._maxNumber;
    }
}
