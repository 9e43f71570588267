using System;
using UnityEngine;

public class RateUsScreenController : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void LazyClicked()
    {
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
