/*
 * Store button view. Init fills the price, description and icon from a config and wires the
 * Button, so a click raises onClick again with that config.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class UIBtn_BuyDiamonds : MonoBehaviour
{
    [SerializeField] private Image imgIcon;
    [SerializeField] private TextMeshProUGUI txtItemDescription;
    [SerializeField] private TextMeshProUGUI txtPrice;

    public readonly StoreButtonClick_Event onClick = new StoreButtonClick_Event();

    private AStoreButtonConfig config;
    private Button btn;

    public void Init(AStoreButtonConfig config)
    {
        this.config = config;
        btn = GetComponent<Button>();
        // Each Init call adds another listener, so a second call would raise onClick twice for
        // every click.
        btn.onClick.AddListener(OnClick);

        txtPrice.text = "$" + config.Price;
        txtItemDescription.text = config.Description;
        AtlasCacher.SetSpriteToUIImage(imgIcon, config.Icon.name);
    }

    private void OnClick()
    {
        onClick.Invoke(config);
    }
}
