/*
 * Shows a level-select button as unlocked or locked, colours its star images by the count earned,
 * highlights selection and toggles a numbered flag. Children named "Stars" and "Flag" are looked
 * up by name on each call, so they must exist under the button.
 */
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
        GetComponent<Button>().interactable = true;
        SetNumber(number);
        SetStars(starsCount);
    }

    public void Lock(int number, int starsNeeded, int reason)
    {
        GetComponent<Button>().interactable = false;
        _numberText.text = "★" + starsNeeded;
        SetStars(0);
    }
    
    private void SetNumber(int number)
    {
        _numberText.text = number.ToString();
    }

    private void SetStars(int starsCount)
    {
        Transform stars = transform.Find("Stars");
        for (int i = 0; i < stars.childCount; i++)
            stars.GetChild(i).GetComponent<Image>().color = i < starsCount ? _fullStarColor : _defaultStarColor;
    }
    
    public void SetSelected(bool selected)
    {
        Image image = GetComponent<Image>();
        // The colour the image has at the first call becomes the unselected colour, so any colour
        // applied before then is what deselecting restores.
        if (!_defaultColorSettedUp)
        {
            _defaultColor = image.color;
            _defaultColorSettedUp = true;
        }
        image.color = selected ? _selectedColor : _defaultColor;
    }
    
    public void ShowFlag(int number)
    {
        Transform flag = transform.Find("Flag");
        flag.gameObject.SetActive(true);
        flag.GetComponent<Text>().text = number.ToString();
    }
    
    public void HideFlag()
    {
        transform.Find("Flag").gameObject.SetActive(false);
    }

}
