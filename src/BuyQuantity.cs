/*
 * Keeps a static buy-quantity mode that moves through five values on each click. The mode is saved
 * in PlayerPrefs and shown on the button label, and other code reads it through CurrentQty.
 */
using TMPro;
using UnityEngine;

public class BuyQuantity : MonoBehaviour
{
    public enum EQty
    {
        BuyOne,
        BuyTen,
        BuyHundred,
        NextBoost,
        BuyMax
    }

    private static EQty currentQty;
    public static EQty CurrentQty => currentQty;
    [SerializeField] private TextMeshProUGUI txtButtonLabel;

    private void OnEnable()
    {
        // Every enable reloads the static value from PlayerPrefs, which falls back to BuyOne (0)
        // when nothing has been saved.
        currentQty = (EQty)PlayerPrefs.GetInt("BuyQuantity_Btn", 0);
        CheckText();
    }

    public void OnClick_SwitchQty()
    {
        // The mode wraps after the last member, so BuyMax returns to BuyOne. Any other mode steps
        // to the next one, e.g. BuyTen becomes BuyHundred.
        if (currentQty == EQty.BuyMax)
        {
            currentQty = EQty.BuyOne;
        }
        else
        {
            currentQty = currentQty + 1;
        }

        PlayerPrefs.SetInt("BuyQuantity_Btn", (int)currentQty);
        CheckText();
    }

    private void CheckText()
    {
        switch (CurrentQty)
        {
            default:
                return;
            case EQty.BuyOne:
                txtButtonLabel.text = "x1";
                return;
            case EQty.BuyTen:
                txtButtonLabel.text = "x10";
                return;
            case EQty.BuyHundred:
                txtButtonLabel.text = "x100";
                return;
            case EQty.NextBoost:
                txtButtonLabel.text = "NEXT BOOST";
                return;
            case EQty.BuyMax:
                txtButtonLabel.text = "x MAX";
                return;
        }
    }
}
