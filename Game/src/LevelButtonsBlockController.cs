/*
 * Fills one page of reusable level-select buttons. Setup works out how many levels are open from
 * the saved star total, and its click handler loads the game scene with the chosen level.
 * SetupBlock creates the buttons only once. On each call it relabels every button, unlocks or
 * locks it, marks the highest open level and shows a flag where the saved progress string has '1'.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Landetor.Code.Shared.Constants;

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
		if (!this._settedUp)
		{
			this.Setup();
		}
	}

	private void Setup()
	{
		int stars = PlayerPrefs.GetInt("stars");
		int indexOpened = 0;
		// With 4 stars, where level 2 needs 3 and level 3 needs 6, the loop stops at indexOpened
		// 1, which opens zero-based levels 0 and 1.
		while (stars >= Constants.GetStarsNeededForLevel(indexOpened + 2))
		{
			indexOpened++;
		}
		this.SetupBlock(0, MainMenuController.s_LevelSelectPage, indexOpened, delegate(int level)
		{
			GameController.SelectedLevel = level;
			SceneManager.LoadScene(Scenes.GameScene);
		});
	}

	/// <summary>
	/// Start and Setup are private, so other scripts configure the block only through this.
	/// </summary>
	public void SetupBlock(int type, int index, int indexOpened, UnityAction<int> callFunc)
	{
		this._settedUp = true;
		if (this._buttons == null)
		{
			this._buttons = new List<LevelButtonController>();
			for (int i = 0; i < this._buttonsCount; i++)
			{
				this._buttons.Add(Object.Instantiate(this._buttonPrefab, base.transform).GetComponent<LevelButtonController>());
			}
		}
		string progress = PlayerPrefs.GetString("progress65");
		for (int i = 0; i < this._buttons.Count; i++)
		{
			int level = index * this._buttonsCount + i;
			LevelButtonController button = this._buttons[i];
			Button uiButton = button.GetComponent<Button>();
			button.name = "LevelButton" + (level + 1);
			// Buttons are reused across calls, so handlers from an earlier call must be cleared.
			uiButton.onClick.RemoveAllListeners();
			if (level <= indexOpened)
			{
				button.Unlock(level + 1, LevelsKeeper.Instance.GetLevelStars(level + 1), type);
				uiButton.onClick.AddListener(delegate { callFunc(level); });
			}
			else
			{
				button.Lock(level + 1, Constants.GetStarsNeededForLevel(level + 1), type);
			}
			button.SetSelected(level == indexOpened);
			if (level < progress.Length && progress[level] == '1')
			{
				button.ShowFlag(level + 1);
			}
			else
			{
				button.HideFlag();
			}
		}
	}
}
