/*
 * Told when purchaser initialization completes and when a purchase completes.
 */
using UnityEngine.Purchasing;

public interface IPurchaserDelegate
{
    void PurchasingComplete();

    void PurchaserInitializingComplete();
}
