/*
 * Diamond store panel. After game initialization it loads StoreConfig from Resources, creates one
 * buy button per diamond config, and indexes the configs by purchase ID. A click on a
 * give-diamonds button covers the screen, starts the purchase and waits for the IAP manager's
 * result. On success, the config found by the returned product ID gives its diamonds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SRF;

public class UISubPanel_Store : MonoBehaviour
{
    [SerializeField] private Transform container_DiamondBuyButtons;
    [SerializeField] private UIBtn_BuyDiamonds prefab_BtnDiamondBuy;

    private bool isInited;
    private StoreConfig config;
    private Dictionary<string, AStoreButtonConfig> diamondConfigsBuyPurchaseID;


    private void OnEnable()
    {
        StartCoroutine(Initialize());
    }

    private IEnumerator Initialize()
    {
        // OnEnable starts this every time; the flag makes later runs end at once.
        if (isInited) yield break;
        yield return new WaitUntil(() => GameInstance.IsInitialized());

        diamondConfigsBuyPurchaseID = new Dictionary<string, AStoreButtonConfig>();
        config = Resources.Load<StoreConfig>("store/StoreConfig");
        foreach (var buyDiamondConfig in config.DiamondButtonConfigs)
        {
            UIBtn_BuyDiamonds btnGo = Instantiate(prefab_BtnDiamondBuy, container_DiamondBuyButtons);
            btnGo.transform.ResetLocal();
            btnGo.Init(buyDiamondConfig);
            btnGo.onClick.AddListener(OnButtonClicked);

            // Dictionary.Add throws on a repeated purchase ID, so each config needs its own ID.
            diamondConfigsBuyPurchaseID.Add(buyDiamondConfig.GetPlatform_PurchaseID(), buyDiamondConfig);
        }

        isInited = true;
    }

    private void OnButtonClicked(AStoreButtonConfig btnConfig)
    {
        if (btnConfig.ActionType == EStoreAction.GiveDiamonds)
        {
            DoDiamonds(btnConfig);
        }
    }

    private void DoDiamonds(AStoreButtonConfig btnConfig)
    {
        BlackLoadingOverlay.Get().Show();

        IAPManager.Get().OnPurchaseDone.AddListener(OnDiamondPurchaseDone);
        IAPManager.Get().PurchaseProduct(btnConfig.GetPlatform_PurchaseID());
    }

    private void OnDiamondPurchaseDone(string product_id, bool purchaseOk)
    {
        // The listener is removed first, so one purchase is handled only once; a product ID
        // missing from the dictionary would throw on lookup.
        IAPManager.Get().OnPurchaseDone.RemoveListener(OnDiamondPurchaseDone);
        BlackLoadingOverlay.Get().Hide();

        if (purchaseOk)
        {
            double diamondsToGive = diamondConfigsBuyPurchaseID[product_id].ValueToGive;
            PlayerFinances.Get().AddDiamonds(diamondsToGive);
        }
    }
}
