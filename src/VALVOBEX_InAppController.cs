/*
 * A lazily created plain singleton that passes a purchase to AppStore.Purchase under the id
 * "product" plus n. When the store answers unpaid, it logs that and returns without unlocking
 * anything.
 */
using UnityEngine;

/// <summary>
/// Buys the vehicles "product1".."product3" from the store; a paid purchase unlocks the vehicle in
/// the selection scene.
/// </summary>
public class VALVOBEX_InAppController
{
    static VALVOBEX_InAppController _instance;

    public static VALVOBEX_InAppController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new VALVOBEX_InAppController();
            }
            return _instance;
        }
    }

    public void BuyInAppProduct(int n)
    {
        if (!AppStore.Purchase("product" + n))
        {
            Debug.Log("Purchase of product" + n + " was not completed");
            return;
        }
        // The unlock needs a VALVOBEX_PlayerSelection in the loaded scene. A paid purchase with n
        // outside 1–3 unlocks nothing.
        VALVOBEX_PlayerSelection selection = Object.FindObjectOfType<VALVOBEX_PlayerSelection>();
        if (n == 1)
        {
            selection.Player1Unlock();
        }
        else if (n == 2)
        {
            selection.Player2Unlock();
        }
        else if (n == 3)
        {
            selection.Player3Unlock();
        }
    }
}
