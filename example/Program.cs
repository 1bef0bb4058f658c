/// <summary>
/// The host: registers the scenes (built in code as the editor would hold them) and the prefabs,
/// then starts the stand-in player on BootScene.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        StandIn.Host.RegisterScene("BootScene", BootScene.Build);
        StandIn.Host.RegisterScene("GameScene", GameScene.Build);
        GameScene.RegisterPrefabs();
        GameSceneUI.RegisterPrefabs();
        return StandIn.Player.Run(args, "BootScene");
    }
}
