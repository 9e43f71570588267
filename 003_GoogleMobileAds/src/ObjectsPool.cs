using System.Collections.Generic;
using UnityEngine;

public class ObjectsPool
{
    private Dictionary<int, List<GameObject>> _pool;
}
