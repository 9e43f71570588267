using UnityEngine;

/// <summary>
/// An item dropped on the map; a tap on it collects it for its delegate.
/// </summary>
public class DropItemController : MonoBehaviour
{
	public IDropItemDelegate Delegate;

	private void OnMouseDown()
	{
		Delegate.ItemCollected();
		Destroy(gameObject);
	}
}
