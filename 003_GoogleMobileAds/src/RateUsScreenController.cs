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
        UnityEngine.Object.Destroy(this);
    }

    public void RateUsClicked()
    {
        this.LazyClicked();
        Application.OpenURL("https://play.google.com/store/apps/details?id=");
    }
}
