/*
 * Shows the diamond count each frame, cut at '.', so 12.5 shows as 12.
 */
using UnityEngine;

public class UIText_Diamonds : UITextBinder
{
    private void Update()
    {
        textField.text = PlayerFinances.Get().Diamonds.ToString().Split('.')[0];
    }
}
