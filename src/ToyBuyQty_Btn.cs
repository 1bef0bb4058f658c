/*
 * Keeps a static toy-upgrade quantity mode that cycles ONE, PERCENT5, PERCENT25, PERCENT100 on
 * each click. The mode is saved in PlayerPrefs and shown on the button label, and other code reads
 * it through CurrentQty.
 */
using TMPro;
using UnityEngine;

public class ToyBuyQty_Btn : MonoBehaviour
{
    public enum EToysBuyQty
    {
        ONE,
        PERCENT5,
        PERCENT25,
        PERCENT100
    }

    private static EToysBuyQty currentQty;
    public static EToysBuyQty CurrentQty => currentQty;
    [SerializeField] private TextMeshProUGUI txtButtonLabel;

    private void OnEnable()
    {
        // Each enable reloads the saved mode, which falls back to ONE (0) when nothing has been
        // saved.
        currentQty = (EToysBuyQty)PlayerPrefs.GetInt("ToysBuyQuantity", 0);
        CheckText();
    }

    public void OnClick_SwitchQty()
    {
        // PERCENT100 wraps back to ONE, and any other mode steps to the next, e.g. PERCENT5
        // becomes PERCENT25.
        if (currentQty == EToysBuyQty.PERCENT100)
        {
            currentQty = EToysBuyQty.ONE;
        }
        else
        {
            currentQty = currentQty + 1;
        }

        PlayerPrefs.SetInt("ToysBuyQuantity", (int)currentQty);
        CheckText();
    }

    private void CheckText()
    {
        switch (CurrentQty)
        {
            default:
                return;
            case EToysBuyQty.ONE:
                txtButtonLabel.text = "ONE";
                return;
            case EToysBuyQty.PERCENT5:
                txtButtonLabel.text = "%5";
                return;
            case EToysBuyQty.PERCENT25:
                txtButtonLabel.text = "%25";
                return;
            case EToysBuyQty.PERCENT100:
                txtButtonLabel.text = "%100";
                return;
        }
    }
}
