using UnityEngine;

/// <summary>
/// Runs coroutines for callers whose own object may be inactive. Made on first use, and kept
/// through scene loads.
/// </summary>
public class CoroutinesRunner : MonoBehaviour
{
    private static CoroutinesRunner instance;

    public static CoroutinesRunner Get()
    {
        if (instance == null)
        {
            instance = new GameObject("CoroutinesRunner").AddComponent<CoroutinesRunner>();
            DontDestroyOnLoad(instance.gameObject);
        }
        return instance;
    }
}
