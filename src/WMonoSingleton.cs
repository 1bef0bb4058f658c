/// <summary>
/// Base of the scene managers: one instance, reached through Get(), which finds it in the scene
/// when unset (or destroyed with its scene).
/// </summary>
public abstract class WMonoSingleton<T> : AbstractManager where T : AbstractManager
{
    protected static T instance;

    public static T Get()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<T>();
        }
        return instance;
    }
}
