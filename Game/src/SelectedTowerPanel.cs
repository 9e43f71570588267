using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel of the selected tower: its damage, speed, sell and upgrade prices.
/// </summary>
public class SelectedTowerPanel : MonoBehaviour
{
    [SerializeField] private Text _damageText;
    [SerializeField] private Text _speedText;
    [SerializeField] private Text _sellPriceText;
    [SerializeField] private Text _upgradePriceText;
    [SerializeField] private GameObject _upgradeButton;

    /// <summary>
    /// An upgrade price of 0 hides the upgrade button: the tower is at its top level.
    /// </summary>
    public void Show(float damage, float attackDelay, int sellPrice, int upgradePrice)
    {
        gameObject.SetActive(true);
        _damageText.text = damage.ToString("0.#");
        _speedText.text = attackDelay.ToString("0.##");
        _sellPriceText.text = sellPrice.ToString();
        _upgradePriceText.text = upgradePrice.ToString();
        _upgradeButton.SetActive(upgradePrice > 0);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
