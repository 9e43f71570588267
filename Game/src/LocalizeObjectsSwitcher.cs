/*
 * Activates the object for the system language, or _main if no pair matches; all others are
 * hidden, and a later matching pair wins.
 */
using UnityEngine;

public class LocalizeObjectsSwitcher : MonoBehaviour
{
	[SerializeField]
	private GameObject _main;

	[SerializeField]
	private LanguageObjectPair[] _pairs;

	private void Start()
	{
		GameObject shown = this._main;
		foreach (LanguageObjectPair pair in this._pairs)
		{
			pair.Object.SetActive(false);
			if (pair.Language == Application.systemLanguage)
			{
				shown = pair.Object;
			}
		}
		this._main.SetActive(false);
		shown.SetActive(true);
	}
}
