using UnityEngine;

public class TutorialCanvasController : MonoBehaviour
{
	private void Start()
	{
	}

	private void ShowTapToContinue()
	{
	}

	private void Update()
	{
	}

	[SerializeField]
	private GameObject _tapToContinueText;

	/// <summary>
	/// True once the continue prompt is shown, so taps are only taken then.
	/// </summary>
	private bool _tapActive;
}
