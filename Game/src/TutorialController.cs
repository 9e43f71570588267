using UnityEngine;

/// <summary>
/// Tutorial of level 0: each state shows its panel and hides the one before. WaveCompleted and
/// RestartGame hand back the popup to show, or null off the tutorial level.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public static TutorialController Instance;

    [SerializeField] private GameObject[] _statePanels;
    [SerializeField] private GameObject _waveCompletedPopup;
    [SerializeField] private GameObject _restartPopup;
    [SerializeField] private int _tutorialWavesCount = 10;

    private int _state;

    private void Awake()
    {
        Instance = this;
    }

    public int GetSelectedLevel()
    {
        return GameController.SelectedLevel;
    }

    public void NextTutorialState2() { SetState(2); }
    public void NextTutorialState3() { SetState(3); }
    public void NextTutorialState4() { SetState(4); }
    public void NextTutorialState5() { SetState(5); }
    public void NextTutorialState6() { SetState(6); }
    public void NextTutorialState7() { SetState(7); }

    private void SetState(int state)
    {
        if (_statePanels == null)
            return;
        if (_state < _statePanels.Length && _statePanels[_state] != null)
            _statePanels[_state].SetActive(false);
        _state = state;
        if (_state < _statePanels.Length && _statePanels[_state] != null)
            _statePanels[_state].SetActive(true);
    }

    /// <summary>
    /// The popup after the tutorial's last wave, else null.
    /// </summary>
    public GameObject WaveCompleted(int wave)
    {
        return GetSelectedLevel() == 0 && wave == _tutorialWavesCount ? _waveCompletedPopup : null;
    }

    public GameObject RestartGame()
    {
        return GetSelectedLevel() == 0 ? _restartPopup : null;
    }
}
