/*
 * Tappable hat. Show plays sounds, calls TelonController.Show and scales the hat in, and the hat
 * becomes tappable only once that tween completes. A tap removes it from tap tracking, opens the
 * loot-hat reward popup and shrinks it away.
 */
using DG.Tweening;
using UnityEngine;

public class LootHat : MonoBehaviour, ITappable
{
    [SerializeField]
    private GameObject hatSprite;

    private bool canTap;
    
    private Collider tapCollider;
    
    void OnEnable()
    {
        // The collider is fetched in OnEnable, so Initialize must run after the object has been
        // enabled.
        tapCollider = GetComponent<Collider>();
    }

    public void Initialize(StagesManager stagesManager)
    {
        hatSprite.transform.localScale = Vector3.zero;
        canTap = false;
        tapCollider.enabled = false;
    }
    
    public void OnTap()
    {
        TapManager.Get().RemoveTrackTappable(this);
        tapCollider.enabled = false;
        canTap = false;
        
        PopUpsManager.Get().Show(EPopUp_Type.LootHatReward);
        Hide();
    }

    public void Show()
    {
        CircusSoundManager.Get().PlaySFX_SimpleClaps();
        CircusSoundManager.Get().Play_Music_End();
        
        hatSprite.transform.DOScale(AllGameSettings.Get()._CLOWNS_.LOOTHAT_SCALE_ONE, 0.4f).SetDelay(0.5f).OnComplete(OnShown);
        GameEvents.OnLootHatAppears.Invoke();
        TelonController.Get().Show();
    }

    void OnShown()
    {
        canTap = true;
        tapCollider.enabled = true;
        
        TapManager.Get().AddTrackTappable(this);
    }

    void Hide()
    {
        hatSprite.transform.DOScale(Vector3.zero, 0.4f);
    }
}
