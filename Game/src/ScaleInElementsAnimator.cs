/*
 * Activates elements in array order up to the given count, capped at the array length. The counter
 * persists, so later calls only add elements and never hide any.
 */
using UnityEngine;

public class ScaleInElementsAnimator : MonoBehaviour
{
	[SerializeField]
	private GameObject[] _elements;

	private int _elementsAnimated;

	public void Show(int number)
	{
		for (; _elementsAnimated < number && _elementsAnimated < _elements.Length; _elementsAnimated++)
			_elements[_elementsAnimated].SetActive(true);
	}
}
