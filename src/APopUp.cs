/*
 * Base component for one popup instance. Show stores the data and runs BeforeShow, then either
 * scales the container from 70% to full size over 0.3 seconds before calling AfterShow, or
 * activates it at once. It also finds a PopUpLogic on the same object, passes it the data and
 * routes that logic's OnClose to Hide. Hide runs BeforeHide, deactivates the container and runs
 * AfterHide, then destroys the whole object one frame later, whose OnDisable drops the OnClose
 * listener.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class APopUp : MonoBehaviour
{
    [SerializeField] GameObject container;
    [SerializeField] EPopUp_Type type;
    public EPopUp_Type Type { get { return type; } }

    protected Dictionary<string, object> data;

    PopUpLogic popupLogic;

    void OnDisable()
    {
        if(popupLogic != null)
        {
            popupLogic.OnClose.RemoveListener(OnCloseRequested);
        }
    }

    public void Show(Dictionary<string, object> data = null, bool useEffect = true)
    {
        this.data = data;
        BeforeShow();

        if(useEffect)
        {
            StartCoroutine(ShowEffect());
        }
        else
        {
            container.SetActive(true);
            AfterShow();
        }

        // OnInit runs after the show effect has started, because StartCoroutine executes
        // ShowEffect up to its first yield before returning; without the effect, AfterShow even
        // runs before OnInit.
        this.popupLogic = gameObject.GetComponent<PopUpLogic>();
        if (this.popupLogic != null)
        {
            popupLogic.OnInit(data);
            popupLogic.OnClose.AddListener(OnCloseRequested);
        }
    }

    public void Hide(bool useEffect = false)
    {
        BeforeHide();

        StartCoroutine(HideEffect() );
    }

    void OnCloseRequested()
    {
        Hide();
    }

    #region effects

    protected IEnumerator ShowEffect()
    {
        container.SetActive(true);

        container.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        bool effectFinished = false;

        // The flag set by OnComplete lets the coroutine wait for the tween, so AfterShow fires
        // only once the scale reaches one.
        container.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InOutBack).OnComplete(() =>
        {
            effectFinished = true;
        });

        yield return new WaitUntil(() => effectFinished);

        AfterShow();
    }

    protected IEnumerator HideEffect()
    {
        container.SetActive(false);
        AfterHide();

        yield return null;
        Destroy(gameObject);
    }

    #endregion

    protected virtual void BeforeShow() { }
    protected virtual void AfterShow() { }

    protected virtual void BeforeHide() { }
    protected virtual void AfterHide() { }

}
