/*
 * The host's part of the game, what Unity's scene files would hold: it builds from code the kept
 * objects, the prefabs, the scenes and the enemies' Animator Controller, in their plainest form with
 * no art, then plays standard input. Each line is "[frames] name...", the names held for that many
 * frames at 60 frames a second; Click clicks Button while it is shown. A line starting with # is skipped.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Layer 6 holds both grounds, and the player's isLayer mask is 1 &lt;&lt; 6 = 64, the bit for
    /// this layer, so the two must change together.
    /// </summary>
    const int GroundLayer = 6;
    /// <summary>
    /// The DamageText prefab made in Start and handed to every enemy AddEnemy builds; it is set
    /// before any scene is built, since Build only runs from the first frame on.
    /// </summary>
    static GameObject damageText;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank or space-only lines are skipped; # must be the very first character, so an
            // indented # line is played like any other.
            if (line.Trim() == "" || line.StartsWith("#")) continue;
            Play(line);
            // One state line per played input line, written after all of that line's frames have
            // run.
            Console.WriteLine(State());
        }
    }

    // What is kept across scenes and the prefabs; Ready loads at the end of the first frame.
    public static void Start()
    {
        // Removing first keeps a single Build handler when Start runs again in the same process;
        // removing a handler that is not there does nothing, and with two handlers each scene
        // would be built twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;

        var boom = Make("Boom");
        boom.AddComponent<Destroy>().Time = 0.5f;
        var fireball = Make("fireball");
        fireball.AddComponent<Rigidbody2D>().gravityScale = 0;
        var ball = fireball.AddComponent<skillfireball>();
        ball.Attackbox = new Vector2(0.5f, 0.5f);
        ball.fireDamage = 2;
        ball.Boom = boom;
        damageText = Make("DamageText");
        damageText.AddComponent<TextMeshPro>();
        var text = damageText.AddComponent<DamageText>();
        text.Movespeed = 1;
        text.alphaSpeed = 2;
        // Once out of the scene list, the prefabs get no Awake or Update, GameObject.Find misses
        // them, and so does the sweep at a scene change, so they last the whole run.
        foreach (var prefab in new[] { boom, fireball, damageText }) Engine.Prefab(prefab);

        var root = Make("Game");
        // Everything parented to this root counts as kept through its parent chain, so the player,
        // camera, bars and icons survive each LoadScene.
        root.AddComponent<DontDestroyOnLoad>();
        var p = Box("Player", "Player", -7.5f, -1.5f, 0.8f, 2, false, root.transform);
        // Box put the player at z 0; this sets z to -1 and keeps x and y, since the root sits
        // unrotated at the origin.
        p.transform.position = new Vector3(-7.5f, -1.5f, -1);
        p.AddComponent<SpriteRenderer>();
        p.AddComponent<Rigidbody2D>().gravityScale = 1.5f;
        p.AddComponent<Animator>();
        var player = p.AddComponent<Player>();
        player.DashTail = Make("DashTail", p.transform, active: false);
        player.AttackPos = Make("AttackPos", p.transform, 1).transform;
        player.Attackbox = new Vector2(3, 2);
        // Set reaches private fields by name; pos sits 1 below the player's centre, half the
        // height of its 2-high box.
        Set(player, "pos", Make("pos", p.transform, 0, -1).transform);
        Set(player, "checkRadius", 0.1f);
        Set(player, "isLayer", (LayerMask)(1 << GroundLayer));
        player.HPBar = Make("HPBar", root.transform).AddComponent<Slider>();
        player.HPText = Make("HPText", root.transform).AddComponent<Text>();
        player.fireball = fireball;
        player.Potion = Make("Potion", p.transform, active: false);
        player.Lightning = Make("Lightning", p.transform, active: false);
        player.Lightning.AddComponent<Lightning>().Attackbox = new Vector2(6, 2);
        player.LightningSlice = Make("LightningSlice", p.transform, active: false);
        player.SlicePos = Make("SlicePos", p.transform, 1.5f).transform;
        player.Slicebox = new Vector2(4, 2);
        player.setSkill = new[] { true, false };
        // Each pair is two objects, name0 and name1; only name0 can start shown.
        player.HeadUI = Pair("HeadUI", root.transform, true);
        player.SubHeadUI = Pair("SubHeadUI", root.transform, false);
        player.HeadEffect = Pair("HeadEffect", p.transform, true);

        var cam = Make("Main Camera", root.transform);
        // Camera.main looks for this tag among the live cameras.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().orthographicSize = 5;
        var follow = cam.AddComponent<CameraControl>();
        follow.target = p.transform;
        follow.center = new Vector2(0, -1);
        follow.size = new Vector2(28, 18);

        var icon = Make("Colltime", root.transform);
        icon.AddComponent<Colltime>().icon = icon.AddComponent<Image>();
        icon = Make("Colltime_2", root.transform);
        icon.AddComponent<Colltime_2>().icon = icon.AddComponent<Image>();
        icon = Make("Colltime_3", root.transform);
        icon.AddComponent<Colltime_3>().icon = icon.AddComponent<Image>();

        SceneManager.LoadScene("Ready");
    }

    // The content of each scene, as its scene file would hold it.
    static void Build(Scene scene)
    {
        // GameOver gets no EventSystem, so State prints no kills there and a Click in Play does
        // nothing.
        if (scene.name == "GameOver")
        {
            Make("GameOver").AddComponent<GameOver>();
            return;
        }
        // The fade starts fully black (alpha 1), while the manager's image below starts fully
        // clear (alpha 0).
        var fade = Make("FadeOut");
        fade.AddComponent<FadeOut>().image = fade.AddComponent<Image>();
        fade.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        var events = Make("EventSystem");
        var manager = events.AddComponent<GameManager>();
        // Hidden at first; Play calls StartButton only while this is active.
        manager.Button = Make("Button", events.transform, active: false);
        manager.image = Make("Image", events.transform).AddComponent<Image>();
        manager.image.color = new Color(0, 0, 0, 0);
        // The floor is 60 wide and 20 high, centred at y -12.5, so its top is at -12.5 + 10 =
        // -2.5, level with the bottom of the 2-high boxes centred at y -1.5; the wall spans x -15
        // to -14.
        Box("Ground", "Ground", 0, -12.5f, 60, 20, false).layer = GroundLayer;
        Box("Ground", "Ground", -14.5f, 0, 1, 20, false).layer = GroundLayer;

        if (scene.name == "Lv2")
        {
            // Declared before the lambda so the lambda reads the variable, not its null value:
            // BossPaturn can only be made once the boss exists, and the lambda runs only when the
            // Attack state is entered in a later frame.
            GameObject paturn = null;
            // The boss stands at x 4 with HP 40 and adds 100 to EnemyCount when it dies.
            var boss = AddEnemy(4, 40, 100, animator => paturn.SetActive(true));
            paturn = Make("BossPaturn", boss.transform, active: false);
            paturn.AddComponent<Animator>();
            var spell = paturn.AddComponent<BossSpell>();
            spell.boxpos = Make("box", paturn.transform, 1.5f).transform;
            spell.boxSize = new Vector2(4, 3);
            var bar = Make("BossBar");
            bar.AddComponent<BossBar>().BossHPBar = bar.AddComponent<Slider>();
            return;
        }
        // Five enemies at x -2, 0, 2, 4 and 6 (i = 4 gives -2 + 8), each with HP 3 and worth one
        // kill.
        for (int i = 0; i < 5; i++) AddEnemy(-2 + 2 * i, 3, 1, null);
        var chest = Box("Chest Golden", "chest", -11, -1.5f, 1, 2, true);
        chest.AddComponent<Animator>();
        var item = chest.AddComponent<ItemF>();
        item.type = ItemF.Type.chest;
        item.FText = Make("FText", chest.transform, 0, 1.5f, false);
        item.Head = Box("Skill Lightning", "Head", 0, 0.5f, 1, 1, true, chest.transform);
        item.Head.AddComponent<Head>();
        // Hidden after its components are added; while hidden, Engine.Frame gives them no Awake,
        // Start or Update.
        item.Head.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            // Gates stand at x 9, 11 and 13, all of them triggers.
            var gate = Box("Gate " + i, "Gate", 9 + 2 * i, -1.5f, 1, 2, true).AddComponent<ItemF>();
            gate.type = ItemF.Type.gate;
            gate.FText = Make("FText", gate.transform, 0, 1.5f, false);
        }
    }

    // An enemy named Enemy with the enemies' Animator Controller: Idle, Follow, Ready, Attack and Back.
    static GameObject AddEnemy(float x, float hp, float kills, Action<Animator> onAttack)
    {
        // All enemies share the name Enemy, so State reports the first active one in scene order.
        var e = Box("Enemy", "Enemy", x, -1.5f, 1, 2, false);
        var enemy = e.AddComponent<Enemy>();
        enemy.HP = hp;
        enemy.damageText = damageText;
        enemy.killCount = kills;
        var idle = new AnimatorState { behaviours = new StateMachineBehaviour[] { new IdleState { AttackPos = 5 } } };
        var follow = new AnimatorState { behaviours = new StateMachineBehaviour[] { new BossFollowState() } };
        var ready = new AnimatorState { behaviours = new StateMachineBehaviour[] { new ReadyState() } };
        var attack = new AnimatorState { behaviours = new StateMachineBehaviour[] { new AttackState() }, onEnter = onAttack };
        var back = new AnimatorState { behaviours = new StateMachineBehaviour[] { new BackState() } };
        // The Animator takes the first transition, in list order, whose condition holds, so order
        // is priority: from Ready, isBack wins over Attack and isFollow, and when it does, the
        // Attack trigger is left unused for later.
        Go(idle, follow, "isFollow", true);
        Go(follow, back, "isBack", true);
        Go(follow, ready, "isFollow", false);
        Go(ready, back, "isBack", true);
        Go(ready, attack, "Attack", true);
        Go(ready, follow, "isFollow", true);
        // Leaves Attack for Ready after 0.5 s in the state, 30 frames at 1/60 s, whatever the
        // parameters hold.
        attack.transitions.Add(new AnimatorTransition { destination = ready, exitTime = 0.5f });
        Go(back, idle, "isBack", false);
        // Idle is entered on the Animator's first Step, and its behaviour gets OnStateEnter then.
        e.AddComponent<Animator>().defaultState = idle;
        return e;
    }

    static void Go(AnimatorState from, AnimatorState to, string parameter, bool value) =>
        from.transitions.Add(new AnimatorTransition { destination = to, parameter = parameter, value = value });

    /// <summary>
    /// x and y are local to the parent and z is 0; the object joins the scene as it is constructed.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static GameObject Box(string name, string tag, float x, float y, float width, float height, bool trigger, Transform parent = null)
    {
        var go = Make(name, parent, x, y);
        go.tag = tag;
        var box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    static GameObject[] Pair(string name, Transform parent, bool firstShown) =>
        new[] { Make(name + "0", parent, active: firstShown), Make(name + "1", parent, active: false) };

    // A private serialized field, set as a scene load would.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    // Holds the line's names for its frames.
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The first word sets the frame count when it is a number, else the count is 1: "30
        // Horizontal=1 Jump" runs 30 frames, "Jump" runs one.
        int frames = words.Length > 0 && int.TryParse(words[0], out var n) ? n : 1;
        // Names missing from this line are released; a number anywhere in the line is never held.
        Input.held.Clear();
        // Input.before is copied at the end of each frame, so a name counts as pressed down only
        // in the first frame it is held: "3 Jump" followed by "Jump" gives one press.
        Input.held.UnionWith(words.Where(w => !int.TryParse(w, out _) && w != "Click"));
        var events = GameObject.Find("EventSystem");
        var manager = events ? events.GetComponent<GameManager>() : null;
        // The click happens once, before the frames run, however many frames the line holds.
        if (words.Contains("Click") && manager && manager.Button.activeInHierarchy) manager.StartButton();
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    public static string State()
    {
        var player = GameObject.Find("Player").GetComponent<Player>();
        var p = player.transform.position;
        // Time comes from the frame count, so 60 frames give 1.00s.
        string state = $"{Time.time:0.00}s {SceneManager.GetActiveScene().name}: player ({p.x:0.00}, {p.y:0.00}) HP {player.curHP} head {player.selectSkill} of {player.AllSkill}";
        var events = GameObject.Find("EventSystem");
        if (events) state += $", kills {events.GetComponent<GameManager>().EnemyCount}";
        var e = GameObject.Find("Enemy");
        if (e) state += $", Enemy ({e.transform.position.x:0.00}, {e.transform.position.y:0.00}) HP {e.GetComponent<Enemy>().HP} isDie {e.GetComponent<Enemy>().isDie}";
        return state;
    }
}
