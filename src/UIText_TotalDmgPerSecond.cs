/*
 * Writes the timmies manager's damage per second to the sibling text on every physics step.
 */
using TMPro;
using UnityEngine;

public class UIText_TotalDmgPerSecond : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI txtField;

    void OnEnable()
    {
        txtField = GetComponent<TextMeshProUGUI>();
    }

    void FixedUpdate()
    {
        txtField.text = GameInstance.Get().ManagerTimmies.DmgPerSecond.ToString(2);
    }
}
