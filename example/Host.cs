// The engine host's part and no more: project settings, the built asset package (plain objects with the
// components the scripts look up, blank art), the two scenes, and frames run from typed commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using YooAsset;
using Object = UnityEngine.Object;

public static class Host
{
    private static bool s_bReady;

    public static void Main()
    {
        Start();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Run(line));
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// Loads "LoadScenes", setting up the project the first time.
    /// </summary>
    public static void Start()
    {
        if (!s_bReady)
        {
            Settings();
            Assets();
            Scenes();
            s_bReady = true;
        }
        SceneManager.LoadScene("LoadScenes");
    }

    /// <summary>
    /// "D J 50" holds D and J for 50 frames, "50" runs 50 frames, "click NAME" clicks the active button of that
    /// name; returns the status line.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            Button btn = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == words[1]);
            if (btn == null)
            {
                return "no active button " + words[1];
            }
            btn.onClick.Invoke();
        }
        else if (words.Length > 0 && int.TryParse(words[^1], out int frames))
        {
            Input.Hold(words[..^1].Select(key => Enum.Parse<KeyCode>(key, true)).ToArray());
            for (int i = 0; i < frames; i++)
            {
                Runtime.Step();
            }
            Input.Hold(new KeyCode[0]);
        }
        else
        {
            return "commands: KEY... FRAMES (D J 50), FRAMES (50), click NAME";
        }
        return Status();
    }

    // The screen as text.
    private static string Status()
    {
        PlayerMgr players = Singleton<PlayerMgr>.Instance;
        return $"frame {Time.frameCount} | {SceneManager.activeScene} | P1 {Where(players.m_pPlayer1)} P2 {Where(players.m_pPlayer2)}"
            + $" | HUD {string.Join(" ", Find<Slider>().Select(s => $"{s.gameObject.name} {s.value:0.00}"))}"
            + $" | sources {Find<DirtyEnemy>().Length} dirt {Find<DirtyPathEnemy>().Length} bullets {Find<Bullet>().Length}"
            + $" | pages {string.Join(" ", Find<UI>().Where(ui => ui.m_pGameObject != null && ui.m_pGameObject.activeSelf).Select(ui => ui.GetType().Name))}"
            + $" | clips {string.Join(" ", Find<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name))}";
    }

    private static T[] Find<T>() where T : Object => Object.FindObjectsOfType<T>();

    private static string Where(GameObject player) => player == null || !player.activeInHierarchy ? "-" : ((Vector2)player.transform.position).ToString();

    private static void Settings()
    {
        LayerMask.Define("Enemy", "Wall", "Station");
        Input.SetAxis("Horizontal", KeyCode.A, KeyCode.D);
        Input.SetAxis("Vertical", KeyCode.S, KeyCode.W);
        Input.SetAxis("Horizontal_2", KeyCode.LeftArrow, KeyCode.RightArrow);
        Input.SetAxis("Vertical_2", KeyCode.DownArrow, KeyCode.UpArrow);
    }

    private static void Assets()
    {
        YooAssets.AddBuilt("Player", Player);
        YooAssets.AddBuilt("Bullet", () =>
        {
            GameObject bullet = Make("Bullet", "Default", typeof(Bullet), typeof(Rigidbody2D));
            bullet.AddComponent<Animator>().runtimeAnimatorController = Controller(Clip("Bullet_Dead", 0.2f, "ReturnPool"));
            Box(bullet, 0.3f, 0.3f, true);
            return bullet;
        });
        YooAssets.AddBuilt("Dirty", () => Box(Make("Dirty", "Enemy", typeof(DirtyPathEnemy)), 0.5f, 0.5f, true).gameObject);
        Page("EnterPage", "StartGame");
        Page("SettingPage", "Continue");
        Page("EndPage", "ReturnLoad");
        Page("SucPage", "ReturnLoad");
        YooAssets.AddBuilt("UIPlayer", () =>
        {
            var page = new GameObject("UIPlayer");
            foreach (string bar in new[] { "Hp1", "Power1", "Hp2", "Power2" })
            {
                Child(page, bar, 0, 0).AddComponent<Slider>();
            }
            return page;
        });
        foreach ((string clip, float length) in new[] { ("BGM", 120f), ("GameFail", 1.5f), ("ButtonClick", 0.2f) })
        {
            YooAssets.AddBuilt(clip, () => new AudioClip { name = clip, length = length });
        }
    }

    private static GameObject Player()
    {
        GameObject player = Make("Player", "Default", typeof(PlayerPropComponent));
        var move = player.AddComponent<PlayerMoveComponent>();
        move.playerAC1 = Controller(Clip("Dead", 0.5f, "DesTroy"));
        move.playerAC2 = Controller(Clip("Dead", 0.5f, "DesTroy"));
        move.gunObj = Child(player, "gun", 0.5f, 0);
        // Private serialized fields, filled as the engine fills them from the prefab.
        Transform down = Child(player, "DownPos", 0, -0.5f).transform;
        down.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
        Serialize(move, "DownPos", down);
        Serialize(move, "NormalPos", Child(player, "NormalPos", 0.5f, 0).transform);
        foreach (Type type in new[] { typeof(PlayerShootComponent), typeof(PlayerBehaviorComponent), typeof(Rigidbody2D), typeof(Animator), typeof(SpriteRenderer) })
        {
            player.AddComponent(type);
        }
        Box(player, 1, 1, true);
        return player;
    }

    private static void Page(string name, string button)
    {
        YooAssets.AddBuilt(name, () =>
        {
            var page = new GameObject(name);
            GameObject btn = Child(page, button, 0, 0);
            btn.AddComponent<Button>();
            btn.AddComponent<BtnClickAudio>();
            btn.AddComponent<Animation>();
            btn.AddComponent<BtnClickAnim>().clip = Clip("Click", 0.1f, null);
            return page;
        });
    }

    private static void Scenes()
    {
        SceneManager.Register("LoadScenes", () => new GameObject("Init").AddComponent<Init>());
        SceneManager.Register("GameScenes", () =>
        {
            var mgr = new GameObject("GameMgr").AddComponent<GameMgr>();
            mgr.Pos1 = Place(new GameObject("Pos1"), -1, 0).transform;
            mgr.Pos2 = Place(new GameObject("Pos2"), 1, 0).transform;
            mgr.date1 = new PlayerPropData { playerProp = EPlayerItemType.Shoes };
            mgr.date2 = new PlayerPropData { playerProp = EPlayerItemType.Cleaning };
            new GameObject("EnemyNum").AddComponent<EnemyNum>();
            new GameObject("EndPage").AddComponent<EndPage>();
            foreach ((float x, float y) in new[] { (-6f, 4f), (6f, 4f), (-6f, -4f), (6f, -4f) })
            {
                GameObject source = Place(Make("DirtyEnemy", "Enemy", typeof(DirtyEnemy)), x, y);
                source.AddComponent<Animator>().runtimeAnimatorController = Controller(Clip("Dirty_Attack", 0.5f, null), Clip("Hurt", 0.2f, null), Clip("Dirty_Dead", 0.5f, "Destroy"));
                Box(source, 1, 1, false);
            }
            GameObject npc = Place(Make("Npc", "Enemy", typeof(Rigidbody2D), typeof(Animator)), 0, -4);
            npc.AddComponent<Npc>().m_fSpeed = 1;
            Box(npc, 1, 1, false);
            Box(Place(Make("Station", "Station"), 0, 4), 1, 1, true);
            foreach ((float x, float y, float w, float h) in new[] { (-14f, 0f, 1f, 15f), (14f, 0f, 1f, 15f), (0f, 7f, 29f, 1f), (0f, -7f, 29f, 1f) })
            {
                GameObject wall = Place(Make("Wall", "Wall"), x, y);
                wall.tag = "Wall";
                Box(wall, w, h, false);
            }
        });
    }

    private static GameObject Make(string name, string layer, params Type[] components)
    {
        var go = new GameObject(name) { layer = LayerMask.NameToLayer(layer) };
        foreach (Type type in components)
        {
            go.AddComponent(type);
        }
        return go;
    }

    private static GameObject Place(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    private static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = Place(new GameObject(name), x, y);
        child.transform.parent = parent.transform;
        return child;
    }

    private static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    private static AnimationClip Clip(string name, float length, string endEvent)
    {
        AnimationEvent[] events = endEvent == null ? new AnimationEvent[0] : new[] { new AnimationEvent { functionName = endEvent, time = length } };
        return new AnimationClip { name = name, length = length, events = events };
    }

    private static RuntimeAnimatorController Controller(params AnimationClip[] clips) => new RuntimeAnimatorController { animationClips = clips };

    private static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
