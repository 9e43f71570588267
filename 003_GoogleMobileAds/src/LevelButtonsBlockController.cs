using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelButtonsBlockController : MonoBehaviour
{
	[SerializeField]
	private GameObject _buttonPrefab;

	[SerializeField]
	private int _buttonsCount;

	private List<LevelButtonController> _buttons;

	private bool _settedUp;

	private void Start()
	{
	}

	private void Setup()
	{
	}

	/// <summary>
	/// Start and Setup are private, so other scripts configure the block only through this.
	/// </summary>
	public void SetupBlock(int type, int index, int indexOpened, UnityAction<int> callFunc)
	{
	}
}
