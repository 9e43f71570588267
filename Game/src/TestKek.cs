/*
 * Fills an infinite scroll list with twenty items of 100 by 100, each showing its own index as
 * text, and logs the direction of every pull. The four handlers are attached in Start before
 * InitData(20), so they are in place for the scroll's first requests.
 */
using Mopsicus.InfiniteScroll;
using UnityEngine;
using UnityEngine.UI;

public class TestKek : MonoBehaviour
{
	private void Start()
	{
		this._scroll.OnFill += this.OnFillItem;
		this._scroll.OnHeight += this.OnHeightItem;
		this._scroll.OnWidth += this.OnWidthItem;
		this._scroll.OnPull += this.OnPullItem;
		this._scroll.InitData(20);
	}

	private void OnFillItem(int index, GameObject item)
	{
		item.GetComponentInChildren<Text>().text = index.ToString();
	}

	private int OnHeightItem(int index)
	{
		return 100;
	}

	private int OnWidthItem(int index)
	{
		return 100;
	}

	private void OnPullItem(InfiniteScroll.Direction direction)
	{
		Debug.Log(direction.ToString());
	}

	[SerializeField]
	private InfiniteScroll _scroll;
}
