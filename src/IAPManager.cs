/*
 * Lazily created singleton whose purchases finish without a store: PurchaseProduct waits three
 * seconds on a coroutine, then raises OnPurchaseDone with the product id and true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Purchase_Event : UnityEngine.Events.UnityEvent<string, bool>{}

public class IAPManager 
{
    private static IAPManager instance;
    public static IAPManager Get()
    {
        if (instance == null)
        {
            instance = new IAPManager();
        }

        return instance;
    }

    public readonly Purchase_Event OnPurchaseDone = new Purchase_Event();
    public void Initialize()
    {
    }

    public void PurchaseProduct(string product_id)
    {
        // Goes through CoroutinesRunner because this class is not a MonoBehaviour and cannot start
        // coroutines itself.
        CoroutinesRunner.Get().StartCoroutine(DoPurchase(product_id));
    }

    IEnumerator DoPurchase(string product_id)
    {
        yield return new WaitForSeconds(3);
        OnPurchaseDone.Invoke(product_id, true);
    }
}
