using UnityEngine;

public class LocalizeObjectsSwitcher : MonoBehaviour
{
	[SerializeField]
	private GameObject _main;

	[SerializeField]
	private LanguageObjectPair[] _pairs;

	private void Start()
	{
	}
}
