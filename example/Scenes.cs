// The engine's part that the editor holds: each scene that the scripts load, with its objects and
// wiring, and the assets that Resources.Load gives. Floors are blank placeholders (their level art
// is not written) and sounds are blank clips.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Stands in for the editor's wiring: every builder creates its objects with new GameObject and
/// assigns each inspector field by hand.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program calls this before loading PreTitle, so each name is known before any LoadScene asks
    /// for it.
    /// </summary>
    public static void Register()
    {
        // PreTitle holds nothing but its manager object.
        Engine.RegisterScene("PreTitle", () => Obj("PreTitleManager").AddComponent<PreTitleManager>());
        Engine.RegisterScene("Title", BuildTitle);
        Engine.RegisterScene("Clime", BuildClime);
        Engine.RegisterScene("Training", BuildTraining);
        Engine.RegisterScene("Credit", BuildCredit);
        Engine.RegisterScene("Debug", BuildDebug);
        // From here on, Resources.Load requests are answered by MakeAsset.
        Engine.AssetMaker = MakeAsset;
    }

    private static void BuildTitle()
    {
        GameObject canvas = Obj("Canvas");
        TitleManager title = Obj("TitleManager").AddComponent<TitleManager>();
        title.TEXT_TITLE = Label("TEXT_TITLE", canvas);
        title.TEXT_SUB_TITLE = Label("TEXT_SUB_TITLE", canvas);
        title.TEXT_VERSION = Label("TEXT_VERSION", canvas);
        title.TEXT_LUCIFER_SERIF = Label("TEXT_LUCIFER_SERIF", canvas);
        // The label is created as a child of its button, so the button's text moves and hides with
        // it. TextBlinker sits on the label, not on the button.
        title.TEXT_TOUCH = Label("TEXT_TOUCH", Btn("BTN_TOUCH", canvas, title.TouchAction).gameObject);
        title.TEXT_TOUCH.gameObject.AddComponent<TextBlinker>();
        title.TEXT_MORE_GAMES = Label("TEXT_MORE_GAMES", Btn("BTN_MORE_GAMES", canvas, title.GoMoreGames).gameObject);
        title.BTN_TRAINING = BtnWithText("BTN_TRAINING", canvas, title.GoTraining);
        title.BTN_DEBUG = Btn("BTN_DEBUG", canvas, title.GoDebug);
        Btn("BTN_CREDIT", canvas, title.GoCredit);
        Btn("BTN_SHARE", canvas, title.DoTweet);
        SoundBtn("BTN_BGM", canvas, SoundButton.TYPE.BGM);
        SoundBtn("BTN_SE", canvas, SoundButton.TYPE.SE);

        // The mode buttons are built while the window is active and only deactivated afterwards.
        // Hiding the window hides them too, and Find cannot reach them until TitleManager shows
        // it.
        GameObject window = Obj("ModeSelectWindow", canvas);
        ModeSelectWindow modeSelect = window.AddComponent<ModeSelectWindow>();
        modeSelect.BTN_STORY_EASY = BtnWithText("BTN_STORY_EASY", window, title.PlayStoryEasyMode).gameObject;
        modeSelect.BTN_STORY_NORMAL = BtnWithText("BTN_STORY_NORMAL", window, title.PlayStoryNormalMode).gameObject;
        modeSelect.BTN_ENDRESS = BtnWithText("BTN_ENDRESS", window, title.PlayEndressMode).gameObject;
        window.SetActive(false);
        title.MODE_SELECT_WINDOW = window;

        CameraAndCurtain(canvas);
    }

    private static void BuildClime()
    {
        GameObject canvas = Obj("Canvas");
        ClimbManager climb = Obj("ClimbManager").AddComponent<ClimbManager>();
        climb.GAME_MODE = GameMode.NONE;
        // With MakeFloor's rule, L0001 and L0002 are entered from the left and R0001 from the
        // right.
        climb.TEST_FLOOR_ID_LIST = new[] { "L0001", "R0001", "L0002" };

        FloorManager floors = Obj("FloorManager").AddComponent<FloorManager>();
        FloorEntryChecker checker = Obj("FloorEntryChecker").AddComponent<FloorEntryChecker>();
        // The checker's collider is a trigger, so it reports overlaps without blocking the slime.
        checker.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        checker.CLIMB_MANAGER = climb;
        floors.ENTRY_CHECKER = checker;
        floors.BACKGROUND = Obj("Background");
        // The scraps come back through the out argument straight into the floor manager's field.
        floors.PLAYER = MakeSlime(out floors.PLAYER_SCRAPS);

        InfoBoard board = Obj("InfoBoard", canvas).AddComponent<InfoBoard>();
        board.TEXT_TOWER = Label("TEXT_TOWER", board.gameObject);
        board.TEXT_FLOOR = Label("TEXT_FLOOR", board.gameObject);
        board.TEXT_TIME = Label("TEXT_TIME", board.gameObject);
        board.TEXT_LIFE = Label("TEXT_LIFE", board.gameObject);

        GameObject continueObj = Obj("ContinueWindow", canvas);
        ContinueWindow cont = continueObj.AddComponent<ContinueWindow>();
        cont.CLIMB_MANAGER = climb;
        cont.PANEL_BACK = Obj("CONTINUE_PANEL", continueObj);
        cont.OBJ_NEW_RECORD = Label("NEW_RECORD", cont.PANEL_BACK, "NEW RECORD!").gameObject;
        cont.TXT_GAME_OVER = Label("TXT_GAME_OVER", cont.PANEL_BACK);
        cont.BTN_CONTINUE = BtnWithText("BTN_CONTINUE", cont.PANEL_BACK, cont.DoContinue);
        cont.BTN_AD = BtnWithText("BTN_AD", cont.PANEL_BACK, cont.DoAd);
        cont.BTN_NORMAL_TWEET = Btn("BTN_NORMAL_TWEET", cont.PANEL_BACK, cont.DoButtonTweet);
        cont.BTN_EXIT = BtnWithText("BTN_EXIT", cont.PANEL_BACK, cont.DoExit);
        // Both result windows start hidden once their buttons are wired.
        continueObj.SetActive(false);

        GameObject clearObj = Obj("ClearWindow", canvas);
        ClearWindow clear = clearObj.AddComponent<ClearWindow>();
        clear.CLIMB_MANAGER = climb;
        clear.TEXT_SERIF = Label("TEXT_SERIF", clearObj);
        clear.OBJ_NEW_RECORD = Label("CLEAR_NEW_RECORD", clearObj, "NEW RECORD!").gameObject;
        clear.TEXT_GO_TITLE = Label("TEXT_GO_TITLE", Btn("BTN_GO_TITLE", clearObj, clear.GoTitle).gameObject);
        Btn("BTN_CLEAR_SHARE", clearObj, clear.DoTweet);
        clearObj.SetActive(false);

        GameObject menuObj = Obj("MenuWindow", canvas);
        MenuWindow menu = menuObj.AddComponent<MenuWindow>();
        menu.CLIMB_MANAGER = climb;
        Btn("BTN_MENU", menuObj, menu.DoToggle);
        menu.PANEL_BACK = Obj("MENU_PANEL", menuObj);
        Btn("BTN_RESUME", menu.PANEL_BACK, menu.DoClose);
        menu.TEXT_SAVE_EXIT = Label("TEXT_SAVE_EXIT", Btn("BTN_SAVE_EXIT", menu.PANEL_BACK, menu.SaveAndExit).gameObject);
        menu.TEXT_RESET_GAME = Label("TEXT_RESET_GAME", Btn("BTN_RESET_GAME", menu.PANEL_BACK, menu.ResetGame).gameObject);
        // The lambdas capture climb: prev passes false and next passes true to the same method.
        menu.BTN_WARP_PREV = Btn("BTN_WARP_PREV", menu.PANEL_BACK, () => climb.DoWarpFloor(false));
        menu.BTN_WARP_NEXT = Btn("BTN_WARP_NEXT", menu.PANEL_BACK, () => climb.DoWarpFloor(true));
        Btn("BTN_MENU_SHARE", menu.PANEL_BACK, menu.DoTweet);
        ToggleBtn("BTN_MENU_BGM", menu.PANEL_BACK, VariousToggle.TYPE.BGM);
        ToggleBtn("BTN_MENU_SE", menu.PANEL_BACK, VariousToggle.TYPE.SE);
        // Only the panel is hidden; BTN_MENU is a child of MenuWindow itself, so it stays visible
        // to open the panel.
        menu.PANEL_BACK.SetActive(false);

        climb.FLOOR_MANAGER = floors;
        climb.INFO_BOARD = board;
        climb.GAME_PAD = MakeGamePad(canvas);
        // The climb manager and the floor manager share the same Slime.
        climb.PLAYER = floors.PLAYER;
        climb.CONTINUE_WINDOW = cont;
        climb.CLEAR_WINDOW = clear;
        climb.MENU_WINDOW = menu;

        CameraAndCurtain(canvas);
    }

    private static void BuildTraining()
    {
        GameObject canvas = Obj("Canvas");
        TrainingManager manager = Obj("TrainingManager").AddComponent<TrainingManager>();
        // Unlike Clime, Training has no FloorEntryChecker; its floor manager gets only a
        // background and the player.
        TrainingFloorManager floors = Obj("TrainingFloorManager").AddComponent<TrainingFloorManager>();
        floors.BACKGROUND = Obj("Background");
        floors.PLAYER = MakeSlime(out floors.PLAYER_SCRAPS);

        TrainingInfoBoard board = Obj("TrainingInfoBoard", canvas).AddComponent<TrainingInfoBoard>();
        board.TEXT_ID = Label("TEXT_ID", board.gameObject, "STAGE ID");
        board.TEXT_CLEAR = Label("TEXT_CLEAR", board.gameObject);
        board.TEXT_DEATH = Label("TEXT_DEATH", board.gameObject);

        TrainingMenuPanel panel = Obj("TrainingMenuPanel", canvas).AddComponent<TrainingMenuPanel>();
        // This InputField is the target the type command fills in.
        panel.INPUT_FIELD = Obj("INPUT_FIELD", panel.gameObject).AddComponent<InputField>();
        panel.SAMPLE_TEXT = Label("SAMPLE_TEXT", panel.gameObject);
        panel.TRAINING_MANAGER = manager;
        Btn("BTN_OK", panel.gameObject, panel.DoOk);
        Btn("BTN_BACK", canvas, manager.GoTitle);

        manager.TRAINING_FLOOR_MANAGER = floors;
        manager.TRAINING_INFO_BOARD = board;
        manager.GAME_PAD = MakeGamePad(canvas);
        manager.PLAYER = floors.PLAYER;

        CameraAndCurtain(canvas);
    }

    private static void BuildCredit()
    {
        GameObject canvas = Obj("Canvas");
        CreditManager credit = Obj("CreditManager").AddComponent<CreditManager>();
        credit.TEXT_MAIN = Label("TEXT_MAIN", canvas);
        Btn("BTN_BACK", canvas, credit.GoTitle);
        CameraAndCurtain(canvas);
    }

    private static void BuildDebug()
    {
        // Debug gets no camera and no curtain, unlike the other built scenes.
        GameObject canvas = Obj("Canvas");
        DebugManager debug = Obj("DebugManager").AddComponent<DebugManager>();
        Btn("BTN_GO_TITLE", canvas, debug.GoTitleScene);
        Btn("BTN_RESET_SAVE", canvas, debug.ResetSaveDate);
        Btn("BTN_LANGUAGE", canvas, debug.SwichLanguage);
        Btn("BTN_ALL_CLEAR", canvas, debug.AllClearData);
    }

    // The slime with its sensors, and its scraps beside it (they share a parent).
    private static Slime MakeSlime(out SlimeScraps scraps)
    {
        // UnitBase.Awake looks up Rigidbody2D, Animator and SpriteRenderer with GetComponent, so
        // these are added before Slime.
        GameObject go = Obj("Slime");
        go.tag = "PLAYER";
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        Slime slime = go.AddComponent<Slime>();

        slime.CLING_CHECKER = Obj("ClingChecker", go).AddComponent<ClingChecker>();
        // The sensors sit 0.4 units left, right, above and below the slime's centre. The two cling
        // colliders hang under ClingChecker rather than directly under the slime.
        slime.CLING_CHECKER.CLING_COL_L = Sensor<ClingCollider>("CLING_COL_L", slime.CLING_CHECKER.gameObject, -0.4f, 0f);
        slime.CLING_CHECKER.CLING_COL_R = Sensor<ClingCollider>("CLING_COL_R", slime.CLING_CHECKER.gameObject, 0.4f, 0f);
        slime.CEILING_CHECKER = Sensor<CeilingChecker>("CeilingChecker", go, 0f, 0.4f);
        // The ground sensor is not stored; it is only pointed back at the slime.
        Sensor<GroundChecker>("GroundChecker", go, 0f, -0.4f).CHECK_TARGET = slime;

        scraps = Obj("SlimeScraps").AddComponent<SlimeScraps>();
        // The scrap template is built by this lambda and handed to Engine.MakeAsset. Each scrap
        // carries the SCRAP tag and its own body and circle collider.
        scraps.PREFAB_SCRAP = Engine.MakeAsset(() =>
        {
            var scrap = new GameObject("SlimeScrap");
            scrap.tag = "SCRAP";
            scrap.AddComponent<SpriteRenderer>();
            scrap.AddComponent<Rigidbody2D>();
            scrap.AddComponent<CircleCollider2D>();
            scrap.AddComponent<SlimeScrap>();
            return scrap;
        });
        slime.SCRAPS = scraps;
        return slime;
    }

    // The pad's buttons at their place on a 640x960 screen.
    private static GamePad MakeGamePad(GameObject canvas)
    {
        GamePad pad = Obj("GamePad", canvas).AddComponent<GamePad>();
        // On the 640x960 screen, the centred 150x150 colliders span x 15 to 165 for LEFT, 175 to
        // 325 for RIGHT and 475 to 625 for JUMP, all at y 15 to 165.
        pad.PAD_BUTTONS = new[] { PadBtn("LEFT", pad, 90f), PadBtn("RIGHT", pad, 250f), PadBtn("JUMP", pad, 550f) };
        return pad;
    }

    private static PadButton PadBtn(string name, GamePad pad, float x)
    {
        GameObject go = Obj(name, pad.gameObject, x, 90f);
        go.AddComponent<Image>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(150f, 150f);
        PadButton button = go.AddComponent<PadButton>();
        // Both colours are white: pressed is fully opaque and released is half transparent.
        button.ON_COLOR = new Color(1f, 1f, 1f, 1f);
        button.OFF_COLOR = new Color(1f, 1f, 1f, 0.5f);
        return button;
    }

    private static void SoundBtn(string name, GameObject parent, SoundButton.TYPE type)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        SoundButton sound = go.AddComponent<SoundButton>();
        sound.BUTTON_TYPE = type;
        // The mask label starts with the text "OFF"; SoundButton decides when it is shown.
        sound.MASK_TEXT = Label(name + "_MASK", go, "OFF");
        go.AddComponent<Button>().onClick.AddListener(sound.ButtonAction);
    }

    private static void ToggleBtn(string name, GameObject parent, VariousToggle.TYPE type)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        VariousToggle toggle = go.AddComponent<VariousToggle>();
        toggle.TOGGLE_TYPE = type;
        go.AddComponent<Button>().onClick.AddListener(toggle.Toggle);
    }

    private static void CameraAndCurtain(GameObject canvas)
    {
        GameObject camera = Obj("MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<MainCamera>();
        // The curtain is added to the canvas last and starts fully black, for OpenCurtain to work
        // on.
        GameObject curtain = Obj("Curtain", canvas);
        curtain.AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        curtain.AddComponent<OpenCurtain>();
    }

    private static Object MakeAsset(string path)
    {
        // "Sounds/X" gives an empty AudioClip named X. "Floors/L0001" gives MakeFloor("L0001").
        // Any other path gives null.
        if (path.StartsWith("Sounds/"))
        {
            return new AudioClip { name = path.Substring("Sounds/".Length) };
        }
        if (path.StartsWith("Floors/"))
        {
            return MakeFloor(FloorId.FloorPrefabPath2Name(path));
        }
        return null;
    }

    // A blank floor: entered on its id's side (L, R, else both) and left on the other.
    private static GameObject MakeFloor(string id)
    {
        var go = new GameObject(id);
        Floor floor = go.AddComponent<Floor>();
        // "L0001" gives entry LEFT and exit RIGHT, "R0096" gives RIGHT and LEFT, and an id
        // starting with any other letter gives BOTH for both sides.
        floor.ENTRY_SIDE = id.StartsWith("L") ? GateSide.LEFT : id.StartsWith("R") ? GateSide.RIGHT : GateSide.BOTH;
        floor.EXIT_SIDE = floor.ENTRY_SIDE == GateSide.LEFT ? GateSide.RIGHT : floor.ENTRY_SIDE == GateSide.RIGHT ? GateSide.LEFT : GateSide.BOTH;
        // The frame template is built on the first floor and then shared by every later one.
        floor.PREFAB_FRAME = mFramePrefab ?? (mFramePrefab = MakeFrame());
        return go;
    }

    private static GameObject mFramePrefab;

    private static GameObject MakeFrame()
    {
        var go = new GameObject("FloorFrame");
        FloorFrame frame = go.AddComponent<FloorFrame>();
        // The four blocks are tagged BLOCK and have no collider or sprite of their own.
        frame.FOOTING_BLOCK = Block("FOOTING_BLOCK", go);
        frame.FOOTING_BOARD = Block("FOOTING_BOARD", go);
        frame.PILLER_SHORT = Block("PILLER_SHORT", go);
        frame.PILLER_LONG = Block("PILLER_LONG", go);
        return go;
    }

    private static GameObject Block(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.tag = "BLOCK";
        return go;
    }

    private static T Sensor<T>(string name, GameObject parent, float x, float y) where T : Component
    {
        GameObject go = Obj(name, parent, x, y);
        // Each sensor's box collider is a trigger, so it detects overlaps and does not push the
        // body.
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        return go.AddComponent<T>();
    }

    private static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        var go = new GameObject(name);
        // The parent is set before the position, so x and y are local to the parent; z is 0.
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector2(x, y);
        return go;
    }

    private static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The Image is added before the Button, so the button has a graphic on its object.
    /// </summary>
    private static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    // A button with its label in a child Text named after it.
    private static Button BtnWithText(string name, GameObject parent, UnityAction onClick)
    {
        // The label is named NAME_TEXT and starts empty.
        Button button = Btn(name, parent, onClick);
        Label(name + "_TEXT", button.gameObject);
        return button;
    }
}
