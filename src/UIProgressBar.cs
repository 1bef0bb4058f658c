using UnityEngine;

/// <summary>
/// Simple Progress bar GO.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
    [SerializeField] private UnityEngine.UI.Image fill_Image;


    /// <summary>
    /// Expects a ratio in 0 to 1, as Image.fillAmount clamps to that range.
    /// </summary>
    public void SetRatio(float ratio)
    {
        fill_Image.fillAmount = ratio;
    }
}
