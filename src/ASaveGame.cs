/// <summary>
/// A way of keeping the game's state; GameInstance picks one, loads it after every manager has
/// initialized and saves it on a timer, on pause and on quit.
/// </summary>
public abstract class ASaveGame
{
    public abstract void Load();
    public abstract void Save();
    /// <summary>True until Load has given every part its state.</summary>
    public abstract bool IsLoading();
}
