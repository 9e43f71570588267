using Mopsicus.InfiniteScroll;
using UnityEngine;

public class TestKek : MonoBehaviour
{
	private void Start()
	{
	}

	/// <summary>
	/// Fills each row the infinite scroll reuses.
	/// </summary>
	private void OnFillItem(int index, GameObject item)
	{
	}

	private int OnHeightItem(int index)
	{
		return 0;
	}

	private int OnWidthItem(int index)
	{
		return 0;
	}

	/// <summary>
	/// Called when the list is pulled past an end.
	/// </summary>
	private void OnPullItem(InfiniteScroll.Direction direction)
	{
	}

	[SerializeField]
	private InfiniteScroll _scroll;
}
