/*
 * One hour marker in the marketing row; it shows a done icon when set.
 */
using UnityEngine;

public class UIAdPowerHourRow : MonoBehaviour
{
    [SerializeField] private GameObject goIconDone;

    public void SetIsDone(bool done)
    {
        goIconDone.SetActive(done);
    }
}
