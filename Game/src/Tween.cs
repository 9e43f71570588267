using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A UI change that runs once its delay has passed; SetDelay starts it.
/// </summary>
public class Tween
{
    private readonly MonoBehaviour _owner;
    private readonly Action _action;

    public Tween(MonoBehaviour owner, Action action)
    {
        _owner = owner;
        _action = action;
    }

    public Tween SetDelay(float delay)
    {
        _owner.StartCoroutine(Run(delay));
        return this;
    }

    private IEnumerator Run(float delay)
    {
        yield return new WaitForSeconds(delay);
        _action();
    }
}
