/*
 * Hides the tutorial canvas on a click, but only once the tap-to-continue text appears one second
 * after Start; earlier clicks are ignored because _tapActive is still false.
 */
using UnityEngine;

public class TutorialCanvasController : MonoBehaviour
{
	private void Start()
	{
		_tapToContinueText.SetActive(false);
		Invoke(nameof(ShowTapToContinue), 1f);
	}

	private void ShowTapToContinue()
	{
		_tapToContinueText.SetActive(true);
		_tapActive = true;
	}

	private void Update()
	{
		if (_tapActive && Input.GetMouseButtonDown(0))
			gameObject.SetActive(false);
	}

	[SerializeField]
	private GameObject _tapToContinueText;

	private bool _tapActive;
}
