using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickSound : MonoBehaviour, IPointerDownHandler, IEventSystemHandler
{
	[SerializeField]
	private AudioClip _sound;

	[SerializeField]
	private AudioClip _soundFail;

	private Button _button;

	private void Start()
	{
	}

	/// <summary>
	/// Runs on press, before a Button's onClick, which Unity fires on release.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
	}

	private void PlaySound()
	{
	}
}
