/*
 * Bottom panel that slides its RectTransform with DOTween between anchored y 0 and minus half its
 * height, activating its objects on show and deactivating them on hide. Init must run before Show
 * or Hide because it caches the RectTransform.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BottomTab : MonoBehaviour
{
    [SerializeField] BottomPanelType panelType;
    public BottomPanelType PanelType => panelType;

    [SerializeField] GameObject contentContainer;

    RectTransform rectTransform;

    public void Init()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Raises the static close event, which BottomSubPanels handles.
    /// </summary>
    public void CloseFromButton()
    {
        OnBtnCloseClicked();
    }

    public void Show(bool usingTransition)
    {
        AnalyticsManager.Get().LogEvent(panelType.AnalyticEventString);
        
        // Killing running tweens stops an earlier Hide's OnComplete from deactivating the panel
        // after this Show.
        rectTransform.DOKill();

        gameObject.SetActive(true);
        contentContainer.SetActive(true);
        if (usingTransition)
        {
            rectTransform.DOAnchorPosY(0, 0.25f);
        }
        else
        {
            rectTransform.anchoredPosition = Vector2.zero;
        }
    }

    public void Hide(bool usingTransition)
    {
        rectTransform.DOKill();

        if (usingTransition)
        {
            rectTransform.DOAnchorPosY(GetHiddenPos().y, 0.15f).OnComplete(() =>
            {
                contentContainer.SetActive(false);
                gameObject.SetActive(false);
            });
        }
        else
        {
            rectTransform.anchoredPosition = GetHiddenPos();
            contentContainer.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    private Vector2 GetHiddenPos()
    {
        // Example: a height of 400 gives (0, -200).
        return new Vector2(0, (-rectTransform.rect.height / 2));
    }


    public delegate void OnClickedClose_Delegate();
    /// <summary>
    /// Starts as an empty lambda, so invoking it with no subscribers does not throw.
    /// </summary>
    public static OnClickedClose_Delegate OnBtnCloseClicked = () => { };
}
