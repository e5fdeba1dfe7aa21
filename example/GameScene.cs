// The host's GameScene: the stage, the HUD, the touch pads, the results and the pause menu.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Game()
    {
        Prefs();
        Make("TouchManager", null, typeof(TouchManager));
        Make("FadeManager", null, typeof(FadeManager));
        EventSystem events = Events();

        GameObject camera = Make("Main Camera", null, typeof(Camera), typeof(ChangeCamera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(-16, 14, 0);
        camera.transform.rotation = Quaternion.Euler(50, 90, 0);

        GameObject stage = Make("Stage", null);
        AudioSource doorOpen = stage.AddComponent<AudioSource>(), bgm = stage.AddComponent<AudioSource>();
        AudioSource roomChange = stage.AddComponent<AudioSource>(), clear = stage.AddComponent<AudioSource>(), over = stage.AddComponent<AudioSource>();
        RoomManager room = stage.AddComponent<RoomManager>();
        StageDataManager stageData = stage.AddComponent<StageDataManager>();
        KoukokuScript ad = Make("Ad", null, typeof(KoukokuScript)).GetComponent<KoukokuScript>();

        StopWatch watch = MakeText("Time", null, 640, 690, typeof(StopWatch)).GetComponent<StopWatch>();
        Text roomNum = MakeText("RoomNum", null, 80, 690);
        GameObject waveImage = UI("WaveImage", null, 200, 690, typeof(Image));
        Text waveNum = MakeText("WaveNum", waveImage.transform, 0, 0);

        // The pads, in screen points from the pad's corner, where the fixed left stick stands.
        GameObject pad = UI("Pad", null, 150, 150, typeof(Canvas), typeof(CanvasGroup));
        GameObject leftPad = UI("LeftPad", pad.transform, 170, 210, typeof(Image), typeof(EventTrigger));
        ((RectTransform)leftPad.transform).sizeDelta = new Vector2(640, 720);
        touch leftStick = UI("LeftStick", pad.transform, 0, 0, typeof(Image), typeof(touch)).GetComponent<touch>();
        touchPoint leftKnob = UI("LeftStickKnob", leftStick.transform, 0, 0, typeof(Image), typeof(touchPoint)).GetComponent<touchPoint>();
        Set(leftStick, "point", leftKnob);
        GameObject rightPad = UI("RightPad", pad.transform, 810, 210, typeof(Image), typeof(EventTrigger));
        ((RectTransform)rightPad.transform).sizeDelta = new Vector2(640, 720);
        TouchPanel rightHint = UI("RightHint", pad.transform, 950, 0, typeof(Image), typeof(TouchPanel)).GetComponent<TouchPanel>();
        AttackTouch rightStick = UI("RightStick", pad.transform, 950, 0, typeof(Image), typeof(AttackTouch)).GetComponent<AttackTouch>();
        AttackPoint rightKnob = UI("RightStickKnob", rightStick.transform, 0, 0, typeof(Image), typeof(AttackPoint)).GetComponent<AttackPoint>();
        Set(rightStick, "point", rightKnob);
        Set(rightKnob, "myradius", 50f);
        rightStick.gameObject.SetActive(false);

        EventTrigger left = leftPad.GetComponent<EventTrigger>(), right = rightPad.GetComponent<EventTrigger>();
        On(left, EventTriggerType.PointerDown, leftStick.OnPointerDown);
        On(left, EventTriggerType.Drag, leftKnob.OnDrag);
        On(left, EventTriggerType.PointerUp, leftStick.PointerUp);
        On(right, EventTriggerType.PointerDown, rightStick.OnPointerDown);
        On(right, EventTriggerType.PointerDown, rightHint.ChangePanelActive);
        On(right, EventTriggerType.Drag, rightKnob.OnDrag);
        On(right, EventTriggerType.PointerUp, rightStick.PointerUp);
        On(right, EventTriggerType.PointerUp, rightHint.PointerUp);

        PauseScript pause = Make("Pause", null, typeof(PauseScript)).GetComponent<PauseScript>();
        MakeButton("PauseButton", pad.transform, 1090, 530, pause.pause);

        PlayerEventManager playerEvent = Make("PlayerEvent", null, typeof(PlayerEventManager)).GetComponent<PlayerEventManager>();
        RawImage playerHP = UI("PlayerHP", null, 40, 400, typeof(RawImage), typeof(HPManager)).GetComponent<RawImage>();
        playerHP.texture = new Texture2D(32, 200);
        ((RectTransform)playerHP.transform).sizeDelta = new Vector2(32, 200);
        GameObject bossHPBase = UI("BossHPBase", null, 640, 620, typeof(Image));
        RawImage bossHP = UI("BossHP", bossHPBase.transform, 0, 0, typeof(RawImage), typeof(HPManager)).GetComponent<RawImage>();
        bossHP.texture = new Texture2D(400, 32);
        ((RectTransform)bossHP.transform).sizeDelta = new Vector2(400, 32);
        bossHPBase.SetActive(false);

        Appear appear = Make("Appear", null, typeof(Appear)).GetComponent<Appear>();
        Set(appear, "hp", bossHP.GetComponent<HPManager>());
        Set(appear, "HPBase", bossHPBase.GetComponent<Image>());
        Set(appear, "colliderSprites", new[] { new Sprite { name = "WeakS" }, new Sprite { name = "WeakM" }, new Sprite { name = "WeakL" } });
        Set(appear, "effects", new[] { Prefabs.Get("Particle/Prefab/blood2"), Prefabs.Get("Particle/Prefab/death") });
        Set(appear, "coffinprefab", Prefabs.Get("Prefab/Coffin"));
        Set(appear, "keyPrefab", Prefabs.Get("Prefab/Key"));
        Set(appear, "keyEffect", Prefabs.Get("Prefab/K_moya01"));

        GameObject winLose = UI("WinLose", null, 640, 360, typeof(Canvas));
        GameObject gameOver = UI("GameOver", winLose.transform, 0, 0, typeof(Image));
        GameObject gameClear = UI("GameClear", winLose.transform, 0, 0, typeof(Image));
        gameOver.SetActive(false);
        gameClear.SetActive(false);

        AllSceneFade fade = Fade();
        Set(fade, "room", room);

        CalcResultManager result = Make("Result", null, typeof(CalcResultManager)).GetComponent<CalcResultManager>();
        GameObject resultBack = UI("ResultBack", result.transform, 640, 360, typeof(Canvas));
        GameObject resultCanvas = UI("ResultCanvas", result.transform, 640, 360, typeof(Canvas));
        Text[] rankData = { MakeText("ResultTime", resultCanvas.transform, 0, 100), MakeText("ResultScore", resultCanvas.transform, 0, 50), MakeText("ResultRank", resultCanvas.transform, 0, 0) };
        MakeButton("TitleButton", resultCanvas.transform, 0, -100, () => fade.FadeMethod("TitleScene"));
        resultBack.SetActive(false);
        resultCanvas.SetActive(false);
        Set(result, "stageManager", stageData);
        Set(result, "timer", watch);
        Set(result, "koukoku", ad);
        Set(result, "resultCanvas", resultCanvas.GetComponent<Canvas>());
        Set(result, "resultBackCanvas", resultBack.GetComponent<Canvas>());
        Set(result, "rankData", rankData);

        Animator roomChangePanel = UI("RoomChangePanel", null, 640, 360, typeof(Animator)).GetComponent<Animator>();

        GameObject pauseMenu = UI("PauseMenu", pause.transform, 640, 360, typeof(Canvas));
        MakeButton("ResumeButton", pauseMenu.transform, 0, 100, pause.PauseCancel);
        MakeButton("RetireButton", pauseMenu.transform, 0, 0, () => fade.FadeMethod("TitleScene"));
        Slider pauseSE = MakeSlider("PauseSESlider", pauseMenu.transform, 0, -100, 10);
        pauseSE.onValueChanged.AddPersistentListener(value => playerEvent.ChangeVolume());
        pauseMenu.SetActive(false);
        Set(pause, "pauseCanvas", pauseMenu);

        Set(playerEvent, "leftImage", leftPad.GetComponent<Image>());
        Set(playerEvent, "rightImage", rightPad.GetComponent<Image>());
        Set(playerEvent, "hpbar", playerHP.GetComponent<HPManager>());
        Set(playerEvent, "seSlider", pauseSE);
        Set(playerEvent, "movePoint", leftKnob);

        ChangeCamera direction = camera.GetComponent<ChangeCamera>();
        Set(direction, "pad", pad.GetComponent<Canvas>());
        Set(direction, "touchEvent", events);
        Set(direction, "WinnerOrLusing", winLose.GetComponent<Canvas>());

        Set(room, "timeManager", watch);
        Set(room, "touchEvent", events);
        Set(room, "dooropenSE", doorOpen);
        Set(room, "koukoku", ad);
        Set(room, "waveImage", waveImage.GetComponent<Image>());
        Set(room, "gameoverImage", gameOver.GetComponent<Image>());
        Set(room, "gameclearImage", gameClear.GetComponent<Image>());
        Set(room, "roomBGM", bgm);
        Set(room, "bossBGM", new AudioClip { name = "bossBGM" });
        Set(room, "roomChangeSE", roomChange);
        Set(room, "gameClearSE", clear);
        Set(room, "gameOverSE", over);
        Set(room, "Num", new[] { roomNum, waveNum });
        Set(room, "padCanvas", pad.GetComponent<Canvas>());
        Set(room, "cameraChange", direction);
        Set(room, "appearance", appear);
        Set(room, "pleventManager", playerEvent);
        Set(room, "calcResult", result);
        Set(room, "roomChangePanel", roomChangePanel);
        Set(room, "leftTouch", leftStick);
    }
}
