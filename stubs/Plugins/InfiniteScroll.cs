// Stand-in for the Mopsicus InfiniteScroll list plug-in (not its code; only what TestKek uses): InitData makes every item at once, no scrolling.
using System;
using UnityEngine;

namespace Mopsicus.InfiniteScroll;

public class InfiniteScroll : MonoBehaviour
{
    public enum Direction
    {
        Top, Bottom, Left, Right
    }

    public GameObject Prefab;
    /// <summary>0 vertical, 1 horizontal.</summary>
    public int Type;

    [NonSerialized] public Action<int, GameObject> OnFill;
    [NonSerialized] public Func<int, int> OnHeight;
    [NonSerialized] public Func<int, int> OnWidth;
    [NonSerialized] public Action<Direction> OnPull;

    /// <summary>Makes count items from Prefab as children, stacked by OnHeight (or OnWidth), and fills each.</summary>
    public void InitData(int count)
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        float offset = 0f;
        for (int i = 0; i < count; i++)
        {
            GameObject item = Instantiate(Prefab, transform);
            item.transform.localPosition = Type == 0 ? new Vector3(0f, -offset, 0f) : new Vector3(offset, 0f, 0f);
            offset += Type == 0 ? OnHeight?.Invoke(i) ?? 0 : OnWidth?.Invoke(i) ?? 0;
            OnFill?.Invoke(i, item);
        }
    }
}
