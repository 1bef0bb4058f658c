/*
 * Drives one clown's life cycle on screen. InitializeWithData stores the shared FatClownData and
 * calls EnterScene. EnterScene resets health, picks a sprite, may make the clown golden, and runs
 * a grow-in coroutine. Food can only be eaten once that coroutine enables eating. When health
 * reaches the target, or a kill is forced, FillCompleteClown runs a shrink coroutine and then
 * raises OnCompleted. Animation times are divided by the ClownSpawmSpeed effector, so a higher
 * value speeds every phase.
 */
using System;
using System.Collections;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;


public class FatClownActor : MonoBehaviour
{
    /// <summary>
    /// Raised when the shrink-out animation ends, whether the clown was filled by food or by
    /// AutoKill.
    /// </summary>
    public readonly UnityEvent OnCompleted = new UnityEvent();

    private FatClownData Data;

    [SerializeField] private SpriteRenderer FatClownSprite;

    [SerializeField] private GameObject goGoldenContainer,goEngineerContainer,boBossLights;
    [SerializeField] private Animation anim;

    //State 
    public bool eatingEnabled;
    private bool isGoldenClown;
    private float goldenClownChance;
    private double goldMultiplier;
    private bool shouldGiveGold;
    public bool IsGoldenClown => isGoldenClown;
    public double GoldMultiplier => goldMultiplier;
    /// <summary>
    /// FatClownsManager reads this on completion. It is false only after AutoKill, and EnterScene
    /// resets it to true.
    /// </summary>
    public bool ShouldGiveGold => shouldGiveGold;

    private void OnEnable()
    {
        boBossLights.SetActive(false);
        // Listens only while the object is enabled. OnDisable removes the listener so kill
        // requests don't reach inactive clowns.
        GlobalRequests.KillCurrentClown.AddListener(FillCompleteClown);
    }

    private void OnDisable()
    {
        GlobalRequests.KillCurrentClown.RemoveListener(FillCompleteClown);
    }

    public void InitializeWithData(FatClownData data)
    {
        Data = data;
        FatClownSprite.transform.localScale = Vector3.zero;
        EnterScene();
    }

    public void EatFood(OneFoodActor food)
    {
        // Food is ignored while eating is off, or once the clown is already full.
        if (!eatingEnabled) return;

        if(Data.CurrentHealth.BiggerOrEqualsThan(Data.TargetHealth)) return;

        Data.CurrentHealth = Data.CurrentHealth + food.FoodPower;

        if (Data.CurrentHealth.BiggerOrEqualsThan(Data.TargetHealth))
        {
            // Overfill is clamped to the target before completion, so FillRatio never goes past
            // full.
            Data.CurrentHealth = Data.TargetHealth;
            FillCompleteClown();
        }
    }

    public void StayOut()
    {
        // Used every frame while the loot hat is shown. It stops tweens and keeps the clown
        // invisible.
        FatClownSprite.transform.DOKill();
        FatClownSprite.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// A forced kill that grants no gold. Clearing shouldGiveGold tells the manager to skip rewards
    /// when OnCompleted fires.
    /// </summary>
    public void AutoKill()
    {
        shouldGiveGold = false;
        eatingEnabled = false;

        Data.CurrentHealth = Data.TargetHealth;
        FillCompleteClown();
    }

    private void CheckSpecialClowns()
    {
        goldenClownChance = AllGameSettings.Get()._CLOWNS_.GOLDEN_CLOWN_BASE_CHANCE;
        
        // A golden clown needs a successful chance roll, a clown that isn't a boss, and a current
        // stage above 3.
        isGoldenClown = UnityEngine.Random.Range(0f, 1f) < goldenClownChance && Data.IsBoss == false;
        isGoldenClown = isGoldenClown && GameInstance.Get().ManagerStages.CurrentStage > 3;
        
         goGoldenContainer.SetActive(false);
        if (isGoldenClown)
        {
            FatClownSprite.sprite = WorldsManager.Get().Settings.specialClown_GoldenClown;
        }
        goGoldenContainer.SetActive(isGoldenClown);
        // The engineer container is always hidden here.
        goEngineerContainer.SetActive(false);
    }
    
    public void EnterScene()
    {
        shouldGiveGold = true;
        Data.CurrentHealth = new HugeNumber(0);
        FatClownSprite.sprite = WorldsManager.Get().GetRandomClownCurrentWorld();

        CheckSpecialClowns();

        if (isGoldenClown)
        {
            goldMultiplier = AllGameSettings.Get()._CLOWNS_.GOLDEN_CLOWN_BASE_MULTIPLIER;
            // Raises the base multiplier by up to 30 percent; for example, a base of 5 gives 5 to
            // 6.5.
            goldMultiplier = goldMultiplier + goldMultiplier * UnityEngine.Random.Range(0, 0.3f);
        }
        else
        {
            goldMultiplier = 1d;
        }

        if (Data.IsBoss)
        {
            boBossLights.SetActive(true);
            CircusSoundManager.Get().Play_DrumRolls_Start();
        }
      
        StartCoroutine(DoClownEnterSceneAnimation());
    }

    private IEnumerator DoClownEnterSceneAnimation()
    {
        eatingEnabled = false;
        
        bool animCompleted = false;
        FatClownSprite.transform.localScale = Vector3.zero;
        var freeScale = Data.IsBoss ? AllGameSettings.Get()._CLOWNS_.SCALE_BOSS : AllGameSettings.Get()._CLOWNS_.SCALE_COMMON;
        
        // The fade-in duration is divided by the spawn-speed effector; for example, 1 second at
        // speed 2 takes 0.5 seconds.
        double tiempoAnim = (double) AllGameSettings.Get()._CLOWNS_.FADE_IN_DURATION / EffectorsController.Get().GetValue(EEffectorMathsType.ClownSpawmSpeed).ToDouble();
        FatClownSprite.transform.DOScale(Vector3.one * freeScale, (float)tiempoAnim).SetEase(Ease.InCubic).OnComplete(()
            =>
        {
            animCompleted = true;
        });
        

        yield return new WaitUntil(() => animCompleted);

        // Eating stays disabled for half a second more, also scaled by spawn speed, before
        // FatClownStarted fires.
        yield return new WaitForSeconds(.5f/ (float)EffectorsController.Get().GetValue(EEffectorMathsType.ClownSpawmSpeed).ToDouble());
        eatingEnabled = true;
        anim.Play();
        GameEvents.FatClownStarted.Invoke();
    }

    [Button("Fill Clown")]
    public void FillCompleteClown()
    {
        Data.CurrentHealth = Data.TargetHealth;
        // A fill or enter animation still running is cut short, so the clown completes once.
        StopAllCoroutines();
        FatClownSprite.transform.DOKill();
        StartCoroutine(DoClownFillAnimation());
    }

    private IEnumerator DoClownFillAnimation()
    {
        // Boss lights are turned off before the drum-roll finish and the swap sound play.
        boBossLights.SetActive(false);
        if (Data.IsBoss)
        {
            CircusSoundManager.Get().Play_DrumRolls_Finish();
        }
        
        eatingEnabled = false;
        CircusSoundManager.Get().PlaySFW_ClownSwap();
        
        bool animCompleted = false;
        // The fade-out is scaled the same way as the fade-in. OnCompleted waits for the tween's
        // OnComplete callback.
        double tiempoAnim = (double) AllGameSettings.Get()._CLOWNS_.FADE_OUT_DURATION / EffectorsController.Get().GetValue(EEffectorMathsType.ClownSpawmSpeed).ToDouble();
        FatClownSprite.transform.DOScale(Vector3.zero, (float)tiempoAnim).SetEase(Ease.InCubic).OnComplete(()
            =>
        {
            animCompleted = true;
        });
        
        yield return new WaitUntil(() => animCompleted);
        
        OnCompleted.Invoke();
    }
}
