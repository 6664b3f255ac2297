/*
 * Builds the start, profile, main and score scenes and the two prefabs, and holds the small
 * builders that all scenes use. Build maps a scene name to its builder and returns false for any
 * other name; Host.Boot hands it to Engine as the scene builder. Obj makes every object: a
 * RectTransform placed by its centre in canvas pixels, y up, under the given parent. Picture,
 * Label, Field and Btn each add one component on top of Obj. Btn wires its click as a persistent
 * call to a method named by string. Canvas scales the 1920-by-1080 layout to the screen's width.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace LoveMath.Player
{
    /// Builds each scene's objects when SceneManager asks for it (Unity would load them from the scene files),
    /// with the fields wired as the editor would, and registers the prefabs that Resources serves.
    public static partial class Scenes
    {
        /// <summary>
        /// The scene Host.Boot loads first; it must match a case in Build.
        /// </summary>
        public const string First = "Start";

        public static void RegisterPrefabs()
        {
            // Loading stays set only while the prefabs are built, and finally clears it even if
            // building one of them throws.
            Engine.Loading = true;
            try
            {
                Resources.Register("Prefabs/Gameing/User", UserPrefab());
                Resources.Register("Prefabs/Gameing/ImgComBox1", ImgCBoxPrefab());
            }
            finally { Engine.Loading = false; }
        }

        public static bool Build(string name)
        {
            switch (name)
            {
                case "Start": StartScene(); return true;
                case "User": UserScene(); return true;
                case "main": MainScene(); return true;
                case "GameScore": GameScoreScene(); return true;
                case "MfdJM": MfdJMScene(); return true;
                case "MfdXHC": MfdXHCScene(); return true;
                case "MfdDBC": MfdDBCScene(); return true;
                case "KldKLXW": KldKLXWScene(); return true;
                case "KldZMC": KldZMCScene(); return true;
                case "KldFP": KldFPScene(); return true;
                case "DfcMTT": DfcMTTScene(); return true;
                case "DfcQQB": DfcQQBScene(); return true;
                case "DfcTLQ": DfcTLQScene(); return true;
                case "SzjlSZJJF": SzjlSZJJFScene(); return true;
                case "SzjlSZTK": SzjlSZTKScene(); return true;
                case "SzjlSZZH": SzjlSZZHScene(); return true;
                // An unknown name builds nothing and returns false, leaving the caller to handle
                // it.
                default: return false;
            }
        }

        // ---- helpers: objects placed in canvas space (centre 0,0, y up), sizes in canvas pixels ----

        static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100, bool active = true)
        {
            GameObject go = new GameObject(name);
            RectTransform rt = (RectTransform)go.transform;
            // A null parent leaves the object at the root, as canvases and prefabs are.
            if (parent != null) rt.SetParent(parent, false);
            rt.anchoredPosition3D = new Vector3(x, y, 0);
            rt.sizeDelta = new Vector2(w, h);
            // Activity is set last, after the position and size.
            go.SetActive(active);
            return go;
        }

        static Text Label(string name, Transform parent, float x, float y, string text = "", float w = 400, float h = 60)
        {
            Text t = Obj(name, parent, x, y, w, h).AddComponent<Text>();
            t.text = text;
            return t;
        }

        static InputField Field(string name, Transform parent, float x, float y)
        {
            return Obj(name, parent, x, y, 400, 60).AddComponent<InputField>();
        }

        /// A button whose OnClick calls target.method(args), as wired in the editor.
        static GameObject Btn(string name, Transform parent, float x, float y, Object target, string method, params object[] args)
        {
            // Every button is 160 by 80 and shows a sprite of its own name.
            GameObject go = Obj(name, parent, x, y, 160, 80);
            go.AddComponent<Image>().sprite = new Sprite(name);
            go.AddComponent<Button>().onClick.AddPersistent(target, method, args);
            return go;
        }

        /// The resolution the game's layouts are made for; the canvas scales it to the screen, as the CanvasScaler does.
        static readonly Vector2 Design = new Vector2(1920, 1080);

        static GameObject Canvas()
        {
            GameObject canvas = Obj("Canvas", null, 0, 0, Design.x, Design.y);
            canvas.AddComponent<CanvasScaler>().referenceResolution = Design;
            // The scale follows the screen's width alone: a 960-pixel-wide screen gives 960 / 1920
            // = 0.5 on all three axes, whatever the height.
            canvas.transform.localScale = Vector3.one * (Screen.width / Design.x);
            return canvas;
        }

        // ---- scenes ----

        /// The first scene: the short start.
        static void StartScene()
        {
            // The start scene is one GameStart component under the canvas.
            Obj("GameStart", Canvas().transform).AddComponent<GameStart>();
        }

        /// The profiles: UserUI with its list, its buttons, the new-profile form and the parents' question.
        static void UserScene()
        {
            GameObject canvas = Canvas();
            Transform c = canvas.transform;
            UserUI ui = canvas.AddComponent<UserUI>();
            ui.CreatTipInfo = Label("CreatTipInfo", c, 0, 300);
            ui.UserView = (RectTransform)Obj("UserView", c, 0, 0, 1100, 500).transform;
            // UserBox is anchored at the left bottom corner of the view.
            ui.UserBox = (RectTransform)Obj("UserBox", Obj("Corner", ui.UserView, -550, -250, 0, 0).transform, 0, 0, 1100, 500).transform;
            ui.btnGroup = (RectTransform)Obj("btnGroup", c, 0, -280, 600, 100).transform;
            // New and Delete call the same ShowQuestion with new or del; the question window's
            // close button calls it with an empty string.
            ui.BtnNewUser = Btn("BtnNewUser", ui.btnGroup, -200, 0, ui, "ShowQuestion", "new");
            ui.BtnDelUser = Btn("BtnDelUser", ui.btnGroup, 0, 0, ui, "ShowQuestion", "del");
            ui.BtnUserOK = Btn("BtnUserOK", ui.btnGroup, 200, 0, ui, "EditUserOK");
            ui.BtnUserOK.SetActive(false);
            ui.NewUserUI = Obj("NewUserUI", c, active: false);
            ui.CreateWindow = (RectTransform)Obj("CreateWindow", ui.NewUserUI.transform).transform;
            ui.UserNameText = Field("UserNameText", ui.CreateWindow, 0, 60);
            Btn("BtnCreate", ui.CreateWindow, 0, -60, ui, "CreateUser");
            // The form's close button calls ShowCreate with false.
            ui.BtnCloseNew = Btn("BtnCloseNew", ui.CreateWindow, 400, 200, ui, "ShowCreate", false);
            ui.ErrMsgObj = Obj("ErrMsgObj", ui.CreateWindow, 0, -160, 400, 60, false);
            ui.ErrMsgText = Label("ErrMsgText", ui.ErrMsgObj.transform, 0, 0);
            GameObject question = Obj("Questionwin", c, 0, 0, 600, 400, false);
            ui.Questionwin = question.AddComponent<QuestionUI>();
            ui.Questionwin.QuestionText = Label("QuestionText", question.transform, 0, 100);
            // One InputField serves as the answer field of both UserUI and its question window.
            ui.Result = ui.Questionwin.Result = Field("Result", question.transform, 0, 0);
            Btn("BtnSubmit", question.transform, 0, -120, ui, "SubmitQuestion");
            Btn("BtnCloseQuestion", question.transform, 250, 150, ui, "ShowQuestion", "");
        }

        /// The main screen: the four worlds, the purchase state, the sound settings window.
        static void MainScene()
        {
            Transform c = Canvas().transform;
            GameObject main = Obj("mainScreen", c, 0, 0, Design.x, Design.y);
            mainScreen screen = main.AddComponent<mainScreen>();
            GameObject question = Obj("Questionwin", c, 0, 0, 600, 400, false);
            screen.Questionwin = question.AddComponent<QuestionUI>();
            screen.Questionwin.QuestionText = Label("QuestionText", question.transform, 0, 100);
            screen.Questionwin.Result = Field("Result", question.transform, 0, 0);
            // Here ShowQuestion gets the number 0, unlike the string arguments of the profile
            // scene.
            Btn("BtnCloseQuestion", question.transform, 250, 150, screen, "ShowQuestion", 0);

            GameState state = Obj("GameState", main.transform).AddComponent<GameState>();
            state.mainui = screen;
            state.StateImage = Obj("StateImage", main.transform, 0, 250, 300, 80).AddComponent<Image>();
            state.StateImage.sprite = new Sprite("Locked");
            string[] worlds = { "MFD", "DFC", "KLD", "SZJL" };
            for (int i = 0; i < worlds.Length; i++)
                Btn(worlds[i], main.transform, -450 + i * 300, 0, state, "LoadGame", worlds[i]);
            Btn("BtnScore", main.transform, -560, 300, screen, "ShowScore");

            MusicCfgUI cfg = Obj("MusicCfg", c).AddComponent<MusicCfgUI>();
            // The sound window is opened with ShowSoundUI(true) and closed by its return button
            // with false.
            Btn("BtnSound", main.transform, 560, 300, cfg, "ShowSoundUI", true);
            cfg.MusicUI = Obj("MusicUI", cfg.transform, 0, 0, 700, 500, false);
            cfg.MusicGroup = (RectTransform)Obj("MusicGroup", cfg.MusicUI.transform, 0, 0, 600, 400).transform;
            cfg.btnReturn = (RectTransform)Btn("BtnSoundClose", cfg.MusicGroup, 280, 180, cfg, "ShowSoundUI", false).transform;
            cfg.TipText = Label("TipText", cfg.MusicGroup, 0, 150);
            // SetPlayMode gets 1 from the music button and 2 from the sound effects button. Each
            // button has its caption below it at y -70 and a state picture that starts on Off.
            GameObject music = Btn("BtnMusic", cfg.MusicGroup, -120, 0, cfg, "SetPlayMode", 1);
            cfg.MusicText = Label("MusicText", music.transform, 0, -70, "", 160, 40);
            cfg.MusicImg = Obj("MusicImg", music.transform, 0, 0, 160, 80).AddComponent<Image>();
            cfg.MusicImg.sprite = new Sprite("Off");
            GameObject sound = Btn("BtnSoundFx", cfg.MusicGroup, 120, 0, cfg, "SetPlayMode", 2);
            cfg.SoundText = Label("SoundText", sound.transform, 0, -70, "", 160, 40);
            cfg.SoundImg = Obj("SoundImg", sound.transform, 0, 0, 160, 80).AddComponent<Image>();
            cfg.SoundImg.sprite = new Sprite("Off");
        }

        /// <summary>
        /// Enum.GetNames lists the names in the order of their values. The score scene uses this
        /// list for its game icons and the lottery's pictures.
        /// </summary>
        static readonly string[] GameNames = System.Enum.GetNames(typeof(enum_GameItem));

        static Sprite[] Sprites(params string[] names)
        {
            // One new sprite per name, in the same order.
            return System.Array.ConvertAll(names, n => new Sprite(n));
        }

        static Image Picture(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100, bool active = true)
        {
            Image img = Obj(name, parent, x, y, w, h, active).AddComponent<Image>();
            // The sprite is named after the object.
            img.sprite = new Sprite(name);
            return img;
        }

        /// The right or wrong tip of a game or the lottery: an animated picture.
        static ScoreTip Tip(Transform parent, string name)
        {
            // The tip is 300 by 300 at its parent's centre, and its animated picture starts
            // disabled.
            ScoreTip tip = Obj(name, parent, 0, 0, 300, 300).AddComponent<ScoreTip>();
            tip.ScoreRect = (RectTransform)tip.transform;
            tip.MoveObj = tip.gameObject.AddComponent<MoveAuto>();
            tip.PlayAimator = Picture("TipPicture", tip.transform).gameObject.AddComponent<PlayAimation>();
            tip.PlayAimator.Img = tip.PlayAimator.GetComponent<Image>();
            tip.PlayAimator.Img.enabled = false;
            tip.PlayAimator.DeltaTime = 0.2f;
            tip.PlayAimator.EndShow = true;
            tip.RightPic = Sprites("Right1", "Right2");
            tip.WrongPic = Sprites("Wrong1", "Wrong2");
            tip.CorrectSound = "Right";
            tip.ErrSound = "Wrong";
            return tip;
        }

        /// A world's three games, their achievements, the other worlds, the marker and the lottery.
        static void GameScoreScene()
        {
            Transform c = Canvas().transform;
            ScoreInfo info = c.gameObject.AddComponent<ScoreInfo>();
            // GameIco holds one sprite per game name, in GameNames order.
            info.GameIco = Sprites(GameNames);
            info.BackGround = Picture("BackGround", c).rectTransform;
            info.TopL = Obj("TopL", c, 0, 0, 128, 118).transform as RectTransform;
            info.TopM = Obj("TopM", c).transform as RectTransform;
            info.TopR = Obj("TopR", c, 0, 0, 128, 118).transform as RectTransform;
            info.HomeRect = (RectTransform)Btn("Home", c, 0, 0, info, "Home").transform;
            info.UserRect = (RectTransform)Obj("UserRect", c).transform;
            info.UserText = Label("UserText", info.UserRect, 0, 0);
            info.ScoreBack = Picture("ScoreBack", c).rectTransform;

            info.GameType = Obj("GameType", c);
            info.GameTypeRect = (RectTransform)info.GameType.transform;
            GameTypeInfo types = info.GameType.AddComponent<GameTypeInfo>();
            types.ScoreInfoX = info;
            info.GameTypeInfoX = types;
            types.CurBackground = Picture("CurBackground", info.GameTypeRect).rectTransform;
            string[] worlds = { "MFD", "DFC", "KLD", "SZJL" };
            // One button per world, all at the centre of the type area, each calling ShowGame with
            // its world's name; the array keeps the worlds' order.
            types.Game = System.Array.ConvertAll(worlds, w => (RectTransform)Btn(w, info.GameTypeRect, 0, 0, types, "ShowGame", w).transform);

            GameObject box = Obj("GameItemBox", c);
            info.GameItemBoxRect = (RectTransform)box.transform;
            GameItemBox items = info.GameItemBoxs = box.AddComponent<GameItemBox>();
            items.Items = new RectTransform[3];
            items.Icons = new Image[3];
            items.Grades = new Text[3];
            // Three game entries, each a button calling SelectItem with its index 0 to 2. Its icon
            // is the button's own Image, and its grade label sits below at y -60.
            for (int i = 0; i < 3; i++)
            {
                GameObject item = Btn("Game" + (i + 1), box.transform, 0, 0, items, "SelectItem", i);
                items.Items[i] = (RectTransform)item.transform;
                items.Icons[i] = item.GetComponent<Image>();
                items.Grades[i] = Label("Grade", item.transform, 0, -60, "", 100, 40);
            }

            GameObject scoreBox = Obj("GameScoreBox", c);
            info.GameScoreBox = (RectTransform)scoreBox.transform;
            GameScoreBox achs = items.ScoreBox = scoreBox.AddComponent<GameScoreBox>();
            achs.AchListBox = (RectTransform)Obj("AchListBox", scoreBox.transform).transform;
            achs.AchListBox.pivot = achs.AchListBox.anchorMin = achs.AchListBox.anchorMax = new Vector2(0.5f, 1); // a scrolled list: its top at the box's top
            achs.AchBoxMove = achs.AchListBox.gameObject.AddComponent<MoveAuto>();
            achs.AchBoxMove.EndShow = true;
            achs.AchSound = "Ach";
            // The achievement entry is made once, hidden, on the canvas, and is given to both the
            // score box and ScoreInfo.
            GameObject ach = Obj("AchItem", c, 0, 0, 900, 180, false);
            AchItemUI achUI = ach.AddComponent<AchItemUI>();
            achUI.AchRect = (RectTransform)ach.transform;
            achUI.NameText = Label("AchName", ach.transform, -150, 0);
            achUI.ProgressText = Label("AchProgress", ach.transform, 300, 0, "", 150, 60);
            achUI.ScaleControl = ach.AddComponent<ScaleAuto>();
            achs.AchItem = info.AchItem = ach;
            info.GameItem = box;

            info.AnimationObj = Picture("Marker", c).rectTransform;
            info.AnimationPlay = info.AnimationObj.gameObject.AddComponent<PlayAimation>();
            info.AnimationPlay.Img = info.AnimationObj.GetComponent<Image>();
            info.AnimationPlay.Sprites = Sprites("Marker1", "Marker2");
            info.AnimationPlay.Replay = true;
            info.AnimationMove = info.AnimationObj.gameObject.AddComponent<MoveAuto>();

            Lottery lottery = info.lottery = Obj("Lottery", c, 0, 0, 600, 600).AddComponent<Lottery>();
            lottery.Turntable = Picture("Turntable", lottery.transform, 0, 0, 600, 600).rectTransform;
            lottery.ItemParent = lottery.Turntable;
            lottery.Arrow = Picture("Arrow", lottery.transform, 0, 0, 60, 300).rectTransform;
            lottery.nullSprite = new Sprite("Empty");
            lottery.LotterySprite = lottery.gameObject.AddComponent<GameSprites>();
            // The lottery's pictures are the first twelve game names; Take yields fewer if the
            // enum has fewer.
            lottery.LotterySprite.GameSpriteList = Sprites(GameNames.Take(12).ToArray());
            lottery.TipInfo = Tip(lottery.transform, "LotteryTip");
            lottery.WinSound = "Win";
            lottery.LostSound = "Lost";
        }

        /// The picture box of the games (ImgCBox): up to five pictures, a number, a caption, a 2D body.
        static GameObject ImgCBoxPrefab()
        {
            // The prefab root is built hidden, so copies start hidden until PictureBox activates
            // them. Its size is BaseItem.ItemSize on both sides.
            GameObject root = Obj("ImgComBox1", null, 0, 0, BaseItem.ItemSize, BaseItem.ItemSize, false);
            ImgCBox box = root.AddComponent<ImgCBox>();
            box.Trans = (RectTransform)root.transform;
            box.BackGround = Picture("BackGround", root.transform, 0, 0, BaseItem.ItemSize, BaseItem.ItemSize);
            box.Body2D = root.AddComponent<Rigidbody2D>();
            box.Circle2D = root.AddComponent<CircleCollider2D>();
            // Half the item size makes the circle's diameter equal to the box's side.
            box.Circle2D.radius = BaseItem.ItemSize / 2;
            box.MoveControl = root.AddComponent<MoveAuto>();
            box.SoundControl = root.AddComponent<SoundAuto>();
            box.ScaleControl = root.AddComponent<ScaleAuto>();
            box.TurnControl = root.AddComponent<TurnAuto>();
            Image[] pictures = new Image[5];
            // The five pictures are named Item1 to Item5, each showing the sprite of that name.
            for (int i = 0; i < 5; i++) pictures[i] = Picture("Item" + (i + 1), root.transform);
            box.Item1 = pictures[0]; box.Item1Trans = pictures[0].rectTransform;
            box.Item2 = pictures[1]; box.Item2Trans = pictures[1].rectTransform;
            box.Item3 = pictures[2]; box.Item3Trans = pictures[2].rectTransform;
            box.Item4 = pictures[3]; box.Item4Trans = pictures[3].rectTransform;
            box.Item5 = pictures[4]; box.Item5Trans = pictures[4].rectTransform;
            // The caption, 200 by 50, sits 100 below the centre.
            box.CaptionItem = Label("Caption", root.transform, 0, -100, "", 200, 50);
            box.CaptionTrans = box.CaptionItem.rectTransform;
            box.SelectImg = Picture("SelectImg", root.transform, 0, 0, BaseItem.ItemSize, BaseItem.ItemSize);
            box.SelectTrans = box.SelectImg.rectTransform;
            box.NumObj = Obj("Num", root.transform);
            box.Num = Digits(box.NumObj);
            return root;
        }

        /// A number of up to three digit pictures, white and black digit sprites named "0" to "9".
        static NumItem Digits(GameObject obj)
        {
            NumItem num = obj.AddComponent<NumItem>();
            num.NumImg = DigitImages(obj);
            num.NumRect = System.Array.ConvertAll(num.NumImg, i => i.rectTransform);
            // The same GameSprites list serves both NumW and NumB.
            num.NumW = num.NumB = SpriteList(obj, Numerals);
            return num;
        }

        /// <summary>
        /// The digit sprites' names: entry i is the text of i.
        /// </summary>
        static readonly string[] Numerals = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

        /// Three digit pictures (NumItem sets one a digit), hidden until a number is set.
        static Image[] DigitImages(GameObject obj)
        {
            // The three pictures are made at the object's centre with the default 100-by-100 size.
            Image[] digits = { Picture("Digit1", obj.transform), Picture("Digit2", obj.transform), Picture("Digit3", obj.transform) };
            foreach (Image digit in digits) digit.enabled = false;
            return digits;
        }

        /// One profile of the list: pressing it chooses it, its delete button deletes it.
        static GameObject UserPrefab()
        {
            // The profile card starts hidden, 300 by 450, and the whole card is a button calling
            // SelectUser on its UserItem.
            GameObject user = Obj("User", null, 0, 0, 300, 450, false);
            UserItem item = user.AddComponent<UserItem>();
            item.Trans = (RectTransform)user.transform;
            user.AddComponent<Image>().sprite = new Sprite("UserBack");
            user.AddComponent<Button>().onClick.AddPersistent(item, "SelectUser");
            item.NameText = Label("NameText", user.transform, 0, -180, "", 280, 60);
            // The delete button sits at the card's top right, at (110, 180), and starts hidden.
            item.DelBtn = Btn("DelBtn", user.transform, 110, 180, item, "DeleteUser");
            item.DelBtn.SetActive(false);
            return user;
        }
    }
}
