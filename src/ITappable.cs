/// <summary>
/// A world object that takes a touch itself (coin, dambo, loot hat) while registered with
/// TapManager.
/// </summary>
public interface ITappable
{
    void OnTap();
}
