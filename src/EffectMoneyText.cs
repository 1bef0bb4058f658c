/*
 * Floating "+value" text that rises at elevationSpeed from where Show puts it and fades as it
 * climbs. Once it is more than amountElevation above its start, it calls OnDespawn.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EffectMoneyText : MonoBehaviour
{
    public delegate void OnDespawn_Delegate(EffectMoneyText despawnTarget);
    /// <summary>
    /// The no-op default lets Update call OnDespawn even when nothing has subscribed.
    /// </summary>
    public OnDespawn_Delegate OnDespawn = despawnTarget => { return; };
    
    [SerializeField]
    private TextMeshPro txtMoney;

    [SerializeField]
    private float amountElevation;

    [SerializeField]
    private float elevationSpeed;

    [SerializeField]
    private AnimationCurve fadeOutCurve;
    

    private float originY;
    private float targetY;
    
    public void Show(string value, Vector3 tPosition)
    {
        originY = tPosition.y;
        targetY = tPosition.y + amountElevation;

        txtMoney.text = "+" + value;
        transform.position = tPosition;
        gameObject.SetActive(true);
    }

    void Update()
    {
        transform.position += new Vector3(0, elevationSpeed * Time.deltaTime, 0);

        // perc is the share of the climb done. For example, with amountElevation 2 and the text
        // 0.5 above its origin, perc is 0.25, and alpha is 1 minus the curve's value there.
        float perc = (transform.position.y - originY) / (targetY - originY);
        float alpha = 1 - fadeOutCurve.Evaluate(perc);
        var color = txtMoney.color;
        color.a = alpha;
        txtMoney.color = color;

        if (transform.position.y > targetY)
        {
            OnDespawn(this);
        }
    }
}
