using UnityEngine;
using UnityEngine.UI;

namespace LoveMath.Player
{
    /// Builds each scene's objects when SceneManager asks for it (Unity would load them from the scene files),
    /// with the fields wired as the editor would, and registers the prefabs that Resources serves.
    public static partial class Scenes
    {
        public const string First = "Start";

        public static void RegisterPrefabs()
        {
            Engine.Loading = true;
            try
            {
                Resources.Register("Prefabs/Gameing/User", UserPrefab());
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
                default: return false;
            }
        }

        // ---- helpers: objects placed in canvas space (centre 0,0, y up), sizes in canvas pixels ----

        static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100, bool active = true)
        {
            GameObject go = new GameObject(name);
            RectTransform rt = (RectTransform)go.transform;
            if (parent != null) rt.SetParent(parent, false);
            rt.anchoredPosition3D = new Vector3(x, y, 0);
            rt.sizeDelta = new Vector2(w, h);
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
            GameObject go = Obj(name, parent, x, y, 160, 80);
            go.AddComponent<Image>().sprite = new Sprite(name);
            go.AddComponent<Button>().onClick.AddPersistent(target, method, args);
            return go;
        }

        static GameObject Canvas()
        {
            GameObject canvas = Obj("Canvas", null, 0, 0, Screen.width, Screen.height);
            canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(Screen.width, Screen.height);
            return canvas;
        }

        // ---- scenes ----

        /// The first scene: the short start.
        static void StartScene()
        {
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
            ui.BtnNewUser = Btn("BtnNewUser", ui.btnGroup, -200, 0, ui, "ShowQuestion", "new");
            ui.BtnDelUser = Btn("BtnDelUser", ui.btnGroup, 0, 0, ui, "ShowQuestion", "del");
            ui.BtnUserOK = Btn("BtnUserOK", ui.btnGroup, 200, 0, ui, "EditUserOK");
            ui.NewUserUI = Obj("NewUserUI", c, active: false);
            ui.CreateWindow = (RectTransform)Obj("CreateWindow", ui.NewUserUI.transform).transform;
            ui.UserNameText = Field("UserNameText", ui.CreateWindow, 0, 60);
            Btn("BtnCreate", ui.CreateWindow, 0, -60, ui, "CreateUser");
            ui.BtnCloseNew = Btn("BtnCloseNew", ui.CreateWindow, 400, 200, ui, "ShowCreate", false);
            ui.ErrMsgObj = Obj("ErrMsgObj", ui.CreateWindow, 0, -160, 400, 60, false);
            ui.ErrMsgText = Label("ErrMsgText", ui.ErrMsgObj.transform, 0, 0);
            GameObject question = Obj("Questionwin", c, 0, 0, 600, 400, false);
            ui.Questionwin = question.AddComponent<QuestionUI>();
            ui.Questionwin.QuestionText = Label("QuestionText", question.transform, 0, 100);
            ui.Result = ui.Questionwin.Result = Field("Result", question.transform, 0, 0);
            Btn("BtnSubmit", question.transform, 0, -120, ui, "SubmitQuestion");
            Btn("BtnCloseQuestion", question.transform, 250, 150, ui, "ShowQuestion", "");
        }

        /// The main screen: the four worlds, the purchase state, the sound settings window.
        static void MainScene()
        {
            Transform c = Canvas().transform;
            GameObject main = Obj("mainScreen", c, 0, 0, Screen.width, Screen.height);
            mainScreen screen = main.AddComponent<mainScreen>();
            GameObject question = Obj("Questionwin", c, 0, 0, 600, 400, false);
            screen.Questionwin = question.AddComponent<QuestionUI>();
            screen.Questionwin.QuestionText = Label("QuestionText", question.transform, 0, 100);
            screen.Questionwin.Result = Field("Result", question.transform, 0, 0);
            Btn("BtnCloseQuestion", question.transform, 250, 150, screen, "ShowQuestion", 0);

            GameState state = Obj("GameState", main.transform).AddComponent<GameState>();
            state.mainui = screen;
            state.StateImage = Obj("StateImage", main.transform, 0, 250, 300, 80).AddComponent<Image>();
            state.StateImage.sprite = new Sprite("Locked");
            string[] worlds = { "MFD", "DFC", "KLD", "SZJL" };
            for (int i = 0; i < worlds.Length; i++)
                Btn(worlds[i], main.transform, -450 + i * 300, 0, state, "LoadGame", worlds[i]);

            MusicCfgUI cfg = Obj("MusicCfg", c).AddComponent<MusicCfgUI>();
            Btn("BtnSound", main.transform, 560, 300, cfg, "ShowSoundUI", true);
            cfg.MusicUI = Obj("MusicUI", cfg.transform, 0, 0, 700, 500, false);
            cfg.MusicGroup = (RectTransform)Obj("MusicGroup", cfg.MusicUI.transform, 0, 0, 600, 400).transform;
            cfg.btnReturn = (RectTransform)Btn("BtnSoundClose", cfg.MusicGroup, 280, 180, cfg, "ShowSoundUI", false).transform;
            cfg.TipText = Label("TipText", cfg.MusicGroup, 0, 150);
            GameObject music = Btn("BtnMusic", cfg.MusicGroup, -120, 0, cfg, "SetPlayMode", 1);
            cfg.MusicText = Label("MusicText", music.transform, 0, -70, "", 160, 40);
            cfg.MusicImg = Obj("MusicImg", music.transform, 0, 0, 160, 80).AddComponent<Image>();
            cfg.MusicImg.sprite = new Sprite("Off");
            GameObject sound = Btn("BtnSoundFx", cfg.MusicGroup, 120, 0, cfg, "SetPlayMode", 2);
            cfg.SoundText = Label("SoundText", sound.transform, 0, -70, "", 160, 40);
            cfg.SoundImg = Obj("SoundImg", sound.transform, 0, 0, 160, 80).AddComponent<Image>();
            cfg.SoundImg.sprite = new Sprite("Off");
        }

        /// One profile of the list: pressing it chooses it, its delete button deletes it.
        static GameObject UserPrefab()
        {
            GameObject user = Obj("User", null, 0, 0, 300, 450, false);
            UserItem item = user.AddComponent<UserItem>();
            item.Trans = (RectTransform)user.transform;
            user.AddComponent<Image>().sprite = new Sprite("UserBack");
            user.AddComponent<Button>().onClick.AddPersistent(item, "SelectUser");
            item.NameText = Label("NameText", user.transform, 0, -180, "", 280, 60);
            item.DelBtn = Btn("DelBtn", user.transform, 110, 180, item, "DeleteUser");
            item.DelBtn.SetActive(false);
            return user;
        }
    }
}
