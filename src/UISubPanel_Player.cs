/*
 * Player panel that lists one row per super boost, built once after game initialization, and shows
 * a diamond count refreshed every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UISubPanel_Player : MonoBehaviour
{
    [SerializeField] private Transform tContainer_SuperBoosts;
    [SerializeField] private UIRowDiamondSuperBoost prefabRowSuperBoost;

    [SerializeField] private TextMeshProUGUI txtDiamonds;

    private bool initRun;

    private void OnEnable()
    {
        if (!initRun)
        {
            // The flag is set before starting, so later enables never build the rows again; the
            // coroutine runs on CoroutinesRunner rather than on this panel.
            initRun = true;
            CoroutinesRunner.Get().StartCoroutine(Initialize());
        }
    }

    IEnumerator Initialize()
    {
        yield return new WaitUntil(() => GameInstance.IsInitialized());

        foreach (var sb in WMonoSingleton<SuperBoostsManager>.Get().AllSuperBoosts)
        {
            var slot = Instantiate(prefabRowSuperBoost, tContainer_SuperBoosts);
            slot.Initialize(sb);
        }
    }


    private void OnCollectClick()
    {
        WMonoSingleton<AudienceManager>.Get().DiscoverAPerson();
    }

    void Update()
    {
        // Shows the full ToString of the double, whereas UIText_Diamonds cuts off the fraction.
        txtDiamonds.text = PlayerFinances.Get().Diamonds.ToString();
    }
}
