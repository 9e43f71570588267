using UnityEngine;
using UnityEngine.UI;

public class LevelButtonController : MonoBehaviour
{
    [SerializeField] private Color _defaultStarColor;
    [SerializeField] private Color _fullStarColor;
    [SerializeField] private Text _numberText;
    [SerializeField] private Color _selectedColor;

    private Color _defaultColor;
    /// <summary>
    /// Records whether _defaultColor has already been captured, so it is taken only once.
    /// </summary>
    private bool  _defaultColorSettedUp;

    /// <summary>
    /// Unlocked buttons get the level number and earned star count; Lock takes the stars needed
    /// instead.
    /// </summary>
    public void Unlock(int number, int starsCount, int type)
    {
    }

    public void Lock(int number, int starsNeeded, int reason)
    {
    }
    
    private void SetNumber(int number)
    {
    }
    
    public void SetSelected(bool selected)
    {
    }
    
    public void ShowFlag(int number)
    {
    }
    
    public void HideFlag()
    {
    }

}
