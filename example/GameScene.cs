// The scene that the game's scripts expect, built in code and loaded on the engine stand-in, with
// their serialized fields set as the engine's scene loader would. Every clip, sprite and sound is a
// blank placeholder.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public class GameScene
{
    const float Lane = 4;

    public Player Player;
    public Animation BullAnimation;
    public Transform TitleCamera;
    public GameObject Road1;
    public GameObject Road2;
    public CurvedWorld_Controller Curve;
    public AudioSource Music;
    public AudioSource Effects;
    public BullStand FatStand;
    public BullStand SlimStand;
    public SpriteRenderer Logo;
    public TitlePanel TitlePanel;
    public GamePanel GamePanel;
    public ResultPanel ResultPanel;
    public Text ScoreText;
    public Text ResultText;

    /// <summary>
    /// Ends the scene that was there, builds a new one and loads it.
    /// </summary>
    public static GameScene Build()
    {
        Engine.Clear();
        var s = new GameScene();
        add<GameEventSender>("GameEventSender");
        add<GameMgr>("GameMgr");
        add<GUIManagerEx>("GUIManagerEx");
        add<InputMgr>("InputMgr");
        add<ScoreMgr>("ScoreMgr");
        add<SaveMgr>("SaveMgr");
        add<TitleDirection>("TitleDirection");

        var bgm = add<BGMMgr>("BGMMgr");
        bgm.SoundClips = Enum.GetValues<BGMMgr.BGMType>().Select(t => new BGMClip { type = t, audioClip = new AudioClip { name = t.ToString() } }).ToList();
        s.Music = bgm.GetComponent<AudioSource>();
        var se = add<SoundEffectMgr>("SoundEffectMgr");
        se.SoundClips = Enum.GetValues<SoundEffectMgr.SEType>().Select(t => new SoundEffectClip { type = t, audioClip = new AudioClip { name = t.ToString() }, priority = (int)t + 1 }).ToList();
        s.Effects = se.GetComponent<AudioSource>();

        // The bull runs along +z from the origin, between two markers, the camera behind it.
        s.Player = add<Player>("Player");
        var bull = bullAnim(add<Transform>("Bull", s.Player.transform).gameObject);
        s.BullAnimation = bull.GetComponent<Animation>();
        Engine.Serialize(s.Player, "anim", bull);
        Engine.Serialize(s.Player, "leftMax", add<Transform>("LeftMax", null, -Lane, 0, 0));
        Engine.Serialize(s.Player, "rightMax", add<Transform>("RightMax", null, Lane, 0, 0));
        Engine.Serialize(add<PlayerMgr>("PlayerMgr"), "_player", s.Player);
        add<MainCamera>("MainCamera", null, 0, 6, -12);
        s.TitleCamera = add<TitleCamera>("TitleCamera", null, 0, 3, 12).transform;

        var roads = add<RoadMgr>("RoadMgr");
        s.Road1 = add<Transform>("Road1").gameObject;
        s.Road2 = add<Transform>("Road2", null, 0, 0, 100).gameObject;
        Engine.Serialize(roads, "road1", s.Road1);
        Engine.Serialize(roads, "road2", s.Road2);
        s.Curve = add<CurvedWorld_Controller>("CurvedWorld");
        Engine.Serialize(s.Curve.gameObject.AddComponent<CurveControlMgr>(), "controller", s.Curve);

        var result = add<ResultDirection>("ResultDirection", null, 0, 0, -500);
        s.FatStand = stand("FatStand", result.transform);
        s.SlimStand = stand("SlimStand", result.transform);
        s.Logo = add<SpriteRenderer>("Logo", result.transform);
        Engine.Serialize(result, "fat", s.FatStand);
        Engine.Serialize(result, "slim", s.SlimStand);
        Engine.Serialize(result, "logoSP", s.Logo);

        // Waves spawn 80 ahead of the bull: obstacles in three lanes, cars 20 further on.
        var obstacles = add<ObstacleMgr>("ObstacleMgr");
        var anchor = add<Transform>("ObstaclePos", null, 0, 0, 80);
        Engine.Serialize(obstacles, "obstaclePosParent", anchor);
        Engine.Serialize(obstacles, "carSpawnPos", new[] { -Lane, 0, Lane }.Select(x => add<Transform>("CarPos", anchor, x, 0, 20)).ToArray());
        Engine.Serialize(obstacles, "objSpawnPos", new[] { -Lane, 0, Lane }.Select(x => add<Transform>("ObjPos", anchor, x, 0, 0)).ToArray());
        Engine.Serialize(obstacles, "obsFlyCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)));
        var car1 = prefab<Car1>(new Vector3(2, 2, 4));
        var car2 = prefab<Car2>(new Vector3(2, 2, 4));
        car1.IsCar = car2.IsCar = true;
        Engine.Serialize(obstacles, "prefabs", new ObstacleBase[] { car1, car2, prefab<Obstacle1>(Vector3.one * 2), prefab<Obstacle2>(Vector3.one * 2), prefab<Obstacle3>(Vector3.one * 2) });

        var particles = Engine.Prefab("ParticleSystemEffect").AddComponent<ParticleSystem>();
        particles.duration = 1.5f;
        Engine.Serialize(add<EffectMgr>("EffectMgr"), "prefabs", new EffectBase[] { Engine.Prefab("HitEffect").AddComponent<HitEffect>(), particles.gameObject.AddComponent<ParticleSystemEffect>() });

        s.TitlePanel = add<TitlePanel>("TitlePanel");
        add<TitleMain>("TitleMain", s.TitlePanel.transform);
        add<TitleWarningPanel>("TitleWarningPanel", s.TitlePanel.transform);
        s.GamePanel = add<GamePanel>("GamePanel");
        s.ScoreText = add<Text>("Score", s.GamePanel.transform);
        Engine.Serialize(s.GamePanel, "scoreText", s.ScoreText);
        s.ResultPanel = add<ResultPanel>("ResultPanel");
        s.ResultText = add<Text>("ResultText", s.ResultPanel.transform);
        Engine.Serialize(s.ResultPanel, "resultText", s.ResultText);
        Engine.Serialize(s.ResultPanel, "resultFormat", "SCORE {0}$$RATING {1}");
        Engine.Serialize(s.ResultPanel, "TwitterFormat", "I ran as a bull!$${0}");

        Engine.Load();
        return s;
    }

    static T add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return typeof(T) == typeof(Transform) ? go.GetComponent<T>() : go.AddComponent<T>();
    }

    // A BullAnim whose Animation holds one blank clip for each BullAnimType, in order.
    static BullAnim bullAnim(GameObject go)
    {
        var animation = go.AddComponent<Animation>();
        foreach (var type in Enum.GetValues<BullAnimType>())
        {
            animation.AddClip(new AnimationClip { length = type == BullAnimType.LieDown ? 2 : 1 }, type.ToString());
        }
        var anim = go.AddComponent<BullAnim>();
        Engine.Serialize(anim, "anim", animation);
        return anim;
    }

    static BullStand stand(string name, Transform parent)
    {
        var stand = add<BullStand>(name, parent);
        Engine.Serialize(stand, "anim", bullAnim(stand.gameObject));
        return stand;
    }

    static T prefab<T>(Vector3 size) where T : ObstacleBase
    {
        var go = Engine.Prefab(typeof(T).Name);
        go.AddComponent<Collider>().size = size;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Taps the open panel: the title starts a run, the result goes back to the title.
    /// </summary>
    public void Tap()
    {
        var gui = GUIManagerEx.Instance;
        if (gui.IsOpen<TitlePanel>())
        {
            TitlePanel.OnTapTitlePanel();
        }
        else if (gui.IsOpen<ResultPanel>())
        {
            ResultPanel.OnTapResultPanel();
        }
    }

    /// <summary>
    /// One line of what the screen shows.
    /// </summary>
    public string Screen()
    {
        var gui = GUIManagerEx.Instance;
        var panel = gui.IsOpen<TitlePanel>() ? "Title" : gui.IsOpen<GamePanel>() ? "Game" : gui.IsOpen<ResultPanel>() ? "Result" : "-";
        var pos = Player.transform.position;
        return string.Format(CultureInfo.InvariantCulture,
            "state={0} panel={1} score={2} result={3} | bull x={4:F1} z={5:F1} fat={6:F2} anim={7} | music={8} se={9} obstacles={10} bend={11:F2}",
            GameMgr.Instance.state, panel, ScoreText.text,
            ResultText.gameObject.activeInHierarchy ? "\"" + ResultText.text.Replace("\n", " / ") + "\"" : "-",
            pos.x, pos.z, Player.FinalFat, Enum.GetNames<BullAnimType>().FirstOrDefault(BullAnimation.IsPlaying) ?? "-",
            Music.isPlaying ? Music.clip.name : "-", Effects.oneShots.Count > 0 ? Effects.oneShots.Last().name : "-",
            ObstacleMgr.Instance.CurrentSpawnedNum, Curve._V_CW_Bend_Y);
    }
}
