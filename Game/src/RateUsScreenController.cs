using System;
using UnityEngine;

public class RateUsScreenController : MonoBehaviour
{
    private void Start()
    {
        // Shown once: the key saved at the first opening closes the screen at a later one.
        if (PlayerPrefs.GetInt(DataKey.DeveloperRateUsShowed.ToString()) == 1)
        {
            base.gameObject.SetActive(false);
            return;
        }
        // Set on the first showing, before any button is clicked, so leaving without a choice
        // still counts as shown.
        PlayerPrefs.SetInt(DataKey.DeveloperRateUsShowed.ToString(), 1);
    }

    private void Update()
    {
    }

    public void LazyClicked()
    {
        // false records a decline; RateUsClicked passes true.
        AnalyticsHelper.DeveloperRateUsDone(false);
        base.gameObject.SetActive(false);
    }

    public void RateUsClicked()
    {
        base.gameObject.SetActive(false);
        AnalyticsHelper.DeveloperRateUsDone(true);
        Application.OpenURL("https://play.google.com/store/apps/details?id=");
    }
}
