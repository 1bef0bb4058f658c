/*
 * Builds the game scene's world objects in code. RegisterPrefabs makes the food and coin prefabs
 * once. BuildWorld later creates the camera and every world manager, wires their fields by name
 * through Kit.Set, and hands PoolsManager those prefabs, so RegisterPrefabs must run first.
 * BuildWorld calls Timmy once per Timmy and Launcher for the cannon; every launcher is aimed at
 * the clown's transform.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// GameScene's world part: camera, Timmies, cannon, clown, loot hat, coins, dambos, curtain and the
/// pooled prefabs. Camera at (0,0) sees y -8..8, x -4.5..4.5; the clown stands at (0,2.5), the
/// Timmies below it, so launched food rises and falls into the clown's sensor.
/// </summary>
public static partial class GameScene
{
    /// <summary>
    /// The clown, the loot hat and the coin launcher all take their place from this point. The
    /// clown sensor and the hat are both 3 by 3 boxes centred here, covering y 1..4.
    /// </summary>
    static readonly Vector3 ClownPos = new Vector3(0, 2.5f, 0);
    /// <summary>
    /// Six spots for the Timmies. Index 0 is the tap host's, and the autos take 1 onward and wrap,
    /// so a sixth auto (i = 5) gets (5+1)%6 = 0 and shares the host's spot.
    /// </summary>
    static readonly Vector3[] TimmyPos = { new Vector3(-2.5f, -5.5f), new Vector3(-3.2f, -3f), new Vector3(2.5f, -5.5f),
        new Vector3(3.2f, -3f), new Vector3(-1.2f, -6.8f), new Vector3(1.2f, -6.8f) };
    /// <summary>
    /// RegisterPrefabs fills these and BuildWorld reads them. Until RegisterPrefabs runs they are
    /// null, and PoolsManager would receive null.
    /// </summary>
    static OneFoodActor prefabFood, prefabFoodCannon;
    static ACoin prefabCoin;

    /// <summary>The pooled food and coin prefabs (assets, made once).</summary>
    public static void RegisterPrefabs()
    {
        prefabFood = Food("Food", false);
        prefabFoodCannon = Food("CannonFood", true);
        var coin = Kit.Prefab("ClownCoin");
        coin.AddComponent<SpriteRenderer>();
        // Kit.Set returns its target, so c is the ACoin with its rigid field already holding the
        // new body. The tap detector is then pointed at that same coin.
        var c = Kit.Set(coin.AddComponent<ACoin>(), "rigid", coin.AddComponent<Rigidbody2D>());
        coin.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 1f);
        Kit.Set(coin.AddComponent<ACoinTapDetector>(), "myCoin", c);
        prefabCoin = c;
    }

    /// <summary>
    /// Both food prefabs share this setup. Only the cannon one is flagged and given a common scale
    /// of 2 instead of 1; the critical scale is 1.6 for both.
    /// </summary>
    static OneFoodActor Food(string name, bool cannon)
    {
        var go = Kit.Prefab(name);
        var f = go.AddComponent<OneFoodActor>();
        Kit.Set(f, "spriteRenderer", go.AddComponent<SpriteRenderer>());
        Kit.Set(f, "scaleCommon", cannon ? 2f : 1f);
        Kit.Set(f, "scaleCritical", 1.6f);
        f.isCannonFood = cannon;
        go.AddComponent<Rigidbody2D>();
        var col = go.AddComponent<CircleCollider2D>();
        col.radius = 0.05f;
        // A small trigger circle, so food passes through and reports its overlap with the clown's
        // trigger box instead of colliding with it.
        col.isTrigger = true;
        return f;
    }

    /// <summary>
    /// Returns the camera, which TapManager also receives. Each Kit.Set throws ArgumentException
    /// when the named field is missing from the component, so a renamed field stops the build at
    /// that call.
    /// </summary>
    static Camera BuildWorld()
    {
        var cam = Kit.Comp<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        cam.orthographic = true;
        // An orthographic size of 8 is the half-height, giving a view 16 units tall. At z -10 the
        // camera sits in front of the background (z 10), door (9), money text (-1) and curtain
        // (-2).
        cam.orthographicSize = 8;
        cam.transform.position = new Vector3(0, 0, -10);

        var worlds = Kit.Comp<WorldsManager>("WorldsManager");
        Kit.Set(worlds, "configWorlds", Resources.Load<AllWorldsConfig>("Worlds/AllWorldsConfig"));
        var bg = Kit.Comp<SpriteRenderer>("Background", worlds.transform);
        bg.transform.position = new Vector3(0, 0, 10);
        var door = Kit.Comp<SpriteRenderer>("Door", worlds.transform);
        door.transform.position = new Vector3(0, -1, 9);
        Kit.Set(worlds, "spriteRendererBackground", bg);
        Kit.Set(worlds, "spriteRendererDoor", door);

        // The clown: its sprite grows and shrinks, its sensor (no body) catches the food.
        var clowns = Kit.Comp<FatClownsManager>("FatClownsManager");
        // Kit.Fill gives every still-null serialized view field of the clown a child object named
        // after that field, so those fields are set before anything reads them.
        var clown = Kit.Fill(Kit.Comp<FatClownActor>("FatClown", clowns.transform));
        clown.transform.position = ClownPos;
        clowns.CurrentClown = clown;
        var sensor = Kit.Comp<FatClownSensor>("ClownSensor", clown.transform);
        sensor.ClownActor = clown;
        var box = sensor.gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(3, 3);
        box.isTrigger = true;

        var hat = Kit.Comp<LootHat>("LootHat");
        hat.transform.position = ClownPos;
        // The hat's 3D box matches the clown sensor's 3 by 3 area at the same point.
        hat.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
        Kit.Set(hat, "hatSprite", Kit.Comp<SpriteRenderer>("hatSprite", hat.transform).gameObject);

        var coins = Kit.Comp<ClownCoinsLauncher>("ClownCoinsLauncher");
        // Coins spawn half a unit above the clown, at y 3, and setupLaunchForce pushes them
        // straight up.
        coins.transform.position = ClownPos + new Vector3(0, 0.5f, 0);
        Kit.Set(coins, "tCoinsSpawnPoint", Kit.Obj("tCoinsSpawnPoint", coins.transform).transform);
        Kit.Set(coins, "setupLaunchForce", new Vector2(0, 320));

        var pools = Kit.Comp<PoolsManager>("PoolsManager");
        Kit.Set(pools, "prefabFood", prefabFood);
        Kit.Set(pools, "prefabFoodCannon", prefabFoodCannon);
        Kit.Set(pools, "prefabClownCoin", prefabCoin);

        // One actor per Timmy setting: the tap host first, then the auto launchers.
        var timmies = Kit.Comp<TimmiesManager>("TimmiesManager");
        var all = Resources.Load<AllTimmiesSettings>("AllTimmiesSettings");
        Timmy(timmies.transform, all.TimmyTapHostSettings, TimmyPos[0], clown.transform);
        for (int i = 0; i < all.AllTimmySettingses.Count; i++)
            Timmy(timmies.transform, all.AllTimmySettingses[i], TimmyPos[(i + 1) % TimmyPos.Length], clown.transform);

        var cannon = Kit.Comp<CannonManager>("CannonManager");
        cannon.transform.position = new Vector3(0, -7.2f, 0);
        var cannonBox = Kit.Obj("container", cannon.transform);
        cannonBox.AddComponent<SpriteRenderer>();
        Kit.Set(cannon, "container", cannonBox);
        Kit.Set(cannon, "fillTaps", Kit.Comp<Image>("fillTaps", cannonBox.transform));
        // The cannon's launcher sits 0.5 above its container and fires at 15..16, faster than the
        // Timmies' 13..15.
        Kit.Set(cannon, "foodLauncher", Launcher(cannonBox.transform, clown.transform, 15f, 16f));

        var dambos = Kit.Comp<DambosManager>("DambosManager");
        var left = Kit.Obj("tLimitLeft", dambos.transform).transform;
        left.position = new Vector3(-4f, -1.5f, 0);
        var right = Kit.Obj("tLimitRight", dambos.transform).transform;
        right.position = new Vector3(4f, -1.5f, 0);
        Kit.Set(dambos, "tLimitLeft", left);
        Kit.Set(dambos, "tLimitRight", right);
        // Five dambos, all starting at the left limit.
        for (int i = 0; i < 5; i++)
        {
            // Inactive until called (their Update needs the limits that Initialize gives).
            var d = Kit.Comp<OneDambo>("Dambo", dambos.transform, false);
            d.MovementSpeed = 0.1f;
            d.sprite = d.gameObject.AddComponent<SpriteRenderer>();
            d.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.5f, 1);
            d.transform.position = left.position;
        }

        // The curtain drops from above the view onto it for the world change.
        var telon = Kit.Comp<TelonController>("TelonController");
        var top = Kit.Obj("tTopRef", telon.transform).transform;
        // The curtain starts centred at y 16, above the y -8..8 view, and tBotRef at y 0 is the
        // view's centre.
        top.position = new Vector3(0, 16, -2);
        var bot = Kit.Obj("tBotRef", telon.transform).transform;
        bot.position = new Vector3(0, 0, -2);
        var curtain = Kit.Comp<SpriteRenderer>("Telon", telon.transform);
        curtain.transform.position = top.position;
        Kit.Set(telon, "goContainer", curtain.gameObject);
        Kit.Set(telon, "tTopRef", top);
        Kit.Set(telon, "tBotRef", bot);

        var money = Kit.Comp<EffectMoneyTextController>("EffectMoneyTextController");
        money.transform.position = new Vector3(0, 0, -1);
        var moneyAt = Kit.Obj("tMoneyTextSpawnPosition", money.transform).transform;
        // Money text appears at y 4.5, two units above the clown.
        moneyAt.position = new Vector3(0, 4.5f, -1);
        Kit.Set(money, "tMoneyTextSpawnPosition", moneyAt);
        Kit.Set(money, "prefabMoneyTextEffect", Resources.Load<EffectMoneyText>("Prefabs/EffectMoneyText"));

        Kit.Set(Kit.Comp<TapManager>("TapManager"), "tapCamera", cam);
        return cam;
    }

    /// <summary>
    /// Builds one Timmy actor at pos. It gets a hidden sprite container with an animator on it, a
    /// food launcher aimed at the clown, and a level text 0.8 below the container.
    /// </summary>
    static void Timmy(Transform parent, OneTimmySettings settings, Vector3 pos, Transform clown)
    {
        var actor = Kit.Comp<OneTimmyActor>("Timmy_" + settings.IDName, parent);
        actor.transform.position = pos;
        // Hidden until the actor's first tick shows it (its level text needs the controller).
        var box = Kit.Obj("container", actor.transform, false);
        box.AddComponent<SpriteRenderer>();
        actor.Settings = settings;
        actor.animator = box.AddComponent<Animator>();
        actor.FoodLauncher = Launcher(actor.transform, clown, 13f, 15f);
        Kit.Set(actor, "container", box);
        var level = Kit.Comp<OneTimmy_TextLevel>("TextLevel", box.transform);
        level.transform.localPosition = new Vector3(0, -0.8f, 0);
        Kit.Set(level, "Actor", actor);
        level.txt_Level = level.gameObject.AddComponent<TextMeshPro>();
    }

    /// <summary>
    /// Places the launcher half a unit above its parent's origin and gives it the min..max launch
    /// speed pair.
    /// </summary>
    static OneTimmyFoodLauncher Launcher(Transform parent, Transform clown, float min, float max)
    {
        var l = Kit.Comp<OneTimmyFoodLauncher>("FoodLauncher", parent);
        l.transform.localPosition = new Vector3(0, 0.5f, 0);
        l.LaunchSpeed_Min = min;
        l.LaunchSpeed_Max = max;
        l.clownPos = clown;
        return l;
    }
}
