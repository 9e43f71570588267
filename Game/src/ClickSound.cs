/*
 * Plays a one-shot sound at the object's position whenever a pointer presses it.
 */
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
		this._button = base.GetComponent<Button>();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		this.PlaySound();
	}

	private void PlaySound()
	{
		// A Button that exists but is not interactable gets the fail clip. With no Button
		// component, the normal clip plays.
		AudioSource.PlayClipAtPoint(this._button != null && !this._button.interactable ? this._soundFail : this._sound, base.transform.position);
	}
}
