/*
 * One row of the game stats popup: SetValue writes a label string and a value string into its two
 * text fields.
 */
using UnityEngine;
using TMPro;

public class GameStat_Row : MonoBehaviour
{
    [SerializeField] UnityEngine.Experimental.UIElements.Image bgImage;
    [SerializeField] TextMeshProUGUI txtStat_Label;
    [SerializeField] TextMeshProUGUI txtStat_Value;

    public void SetValue(string label, string value)
    {
        txtStat_Label.text = label;
        txtStat_Value.text = value;
    }
}
