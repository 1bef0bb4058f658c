/*
 * One shop row for a super boost. Initialize fills the fixed texts once, Update keeps the buy
 * button and the remaining-time label current, and a buy activates the boost and spends its
 * diamond cost.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UIRowDiamondSuperBoost : MonoBehaviour
{
    [SerializeField] private Image imgAvatar;
    [SerializeField] private TextMeshProUGUI txtName;
    [SerializeField] private TextMeshProUGUI txtDescription;
    [SerializeField] private TextMeshProUGUI txtDiamondCost;
    [SerializeField] private TextMeshProUGUI txtCurrentDuration;
    [SerializeField] private Button btnBuy;

    private ASuperBoost mySuperBoost;

    public void Initialize(ASuperBoost superBoost)
    {
        mySuperBoost = superBoost;

        AtlasCacher.SetSpriteToUIImage(imgAvatar, mySuperBoost.IconSprite.name);
        txtName.text = mySuperBoost.BoostName;
        txtDescription.text = mySuperBoost.BoostDescription;

        txtDiamondCost.text = mySuperBoost.DiamonsCost.ToString();
    }

    private void Update()
    {
        // Buying is possible only while the boost is inactive and the player holds at least its
        // cost. This is the only guard that OnBuyClick relies on.
        btnBuy.interactable = !mySuperBoost.GetIsActive() && PlayerFinances.Get().Diamonds >= mySuperBoost.DiamonsCost;

        txtCurrentDuration.text = ToolBox.SecondsToTime(mySuperBoost.GetRemainingTime());
        txtCurrentDuration.gameObject.SetActive(mySuperBoost.GetIsActive());
    }

    public void OnBuyClick()
    {
        mySuperBoost.Activate();
        PlayerFinances.Get().SpendDiamonds(mySuperBoost.DiamonsCost);
    }
}
