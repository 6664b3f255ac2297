/*
 * Builds each mini-game's scene by hand, as a canvas carrying one Show component whose fields are
 * filled the way a scene file would fill them. Every scene method starts with GameScene, which
 * makes the canvas, passes the new Show component through Serialized so its nested [Serializable]
 * objects exist, and wires the parts all games share. The method then fills the game's Make
 * object, reached through show.DrawUI, with rectangles, pictures, drop zones, sprites and counts.
 * Small builders such as PictureBox, Counter, DropZone, HeldButton and CalBox make the recurring
 * parts. Positions are canvas pixels around the centre, and many parts start hidden.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace LoveMath.Player
{
    /// The mini-games' scenes: what each Show and Make script reads, as the editor would have wired it.
    public static partial class Scenes
    {
        /// The pictures of the numbers 0 to 9 as dice, for the answers.
        static readonly string[] Dice = { "Dice0", "Dice1", "Dice2", "Dice3", "Dice4", "Dice5", "Dice6", "Dice7", "Dice8", "Dice9" };

        /// What Unity's serializer does for a component: it makes the objects of its fields whose type is
        /// one of the game's [Serializable] classes, and theirs.
        static T Serialized<T>(T o)
        {
            // Only public instance fields are visited, so non-public fields keep whatever value
            // the constructor gave them.
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                Type t = f.FieldType;
                // A field is skipped when it is marked [NonSerialized], or when its type is
                // declared outside the assembly that holds ShowObjInGrid (a string field, for
                // one). It is also skipped when its type is a struct, an interface or an abstract
                // class, or does not itself carry [Serializable]. Last, it is skipped when the
                // field already holds an object; that object is not visited, so its own empty
                // fields stay empty.
                if (f.IsDefined(typeof(NonSerializedAttribute)) || t.Assembly != typeof(ShowObjInGrid).Assembly || !t.IsClass || t.IsAbstract
                    || !t.IsDefined(typeof(SerializableAttribute), false) || f.GetValue(o) != null) continue;
                // Activator.CreateInstance needs a public parameterless constructor on the type.
                // The new object is filled by the same rules before it is stored, so nested
                // serializable objects come out whole, inner ones first.
                f.SetValue(o, Serialized(Activator.CreateInstance(t)));
            }
            // Returning the same instance lets callers wrap AddComponent in the call, as GameScene
            // does.
            return o;
        }

        /// A picture box placed in the scene: a copy of the ImgComBox1 prefab.
        static ImgCBox PictureBox(string name, Transform parent, float x = 0, float y = 0)
        {
            // Loading ImgComBox1 works only after Scenes.RegisterPrefabs has registered it, which
            // Host.Boot does before the first scene loads. The prefab is built hidden, so the copy
            // starts inactive until the next lines activate it.
            ImgCBox box = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Gameing/ImgComBox1")).GetComponent<ImgCBox>();
            box.name = name;
            box.gameObject.SetActive(true);
            // Parenting with worldPositionStays false keeps the local values, so the position set
            // next is read in the parent's canvas space.
            box.Trans.SetParent(parent, false);
            box.Trans.anchoredPosition3D = new Vector3(x, y, 0);
            return box;
        }

        /// <summary>
        /// A bare rectangle; the cast holds because Obj's objects carry a RectTransform, as Obj
        /// itself casts it.
        /// </summary>
        static RectTransform Rect(string name, Transform parent, float x, float y, float w, float h, bool active = true)
        {
            return (RectTransform)Obj(name, parent, x, y, w, h, active).transform;
        }

        static GameSprites SpriteList(GameObject obj, params string[] names)
        {
            // AddComponent puts a new GameSprites on obj each time, and the list holds one new
            // sprite per name, in the names' order.
            GameSprites list = obj.AddComponent<GameSprites>();
            list.GameSpriteList = Sprites(names);
            return list;
        }

        /// What every mini-game scene holds: its Show script on the canvas, the return button, the tip,
        /// the score window with its three stars, the demonstrating hand and the pictures to count.
        static T GameScene<T>(out Transform c) where T : ShowObjInGrid, new()
        {
            // The canvas is handed back through c so the scene method can parent the game's own
            // parts on it.
            c = Canvas().transform;
            // Serialized fills the component's empty serializable fields before anything below
            // reads or writes through them.
            T show = Serialized(c.gameObject.AddComponent<T>());
            // The canvas serves as both the top parent and the source parent of the game's items.
            show.TopParent = show.SourceParent = (RectTransform)c;
            // Five item pictures, kept in a GameSprites on the canvas itself.
            show.GameSpriteX = SpriteList(c.gameObject, "Cat", "Fish", "Bird", "Apple", "Ball");
            // The music name is Music plus the Show type's name after its first four letters:
            // ShowJM gives MusicJM, ShowKLXW gives MusicKLXW. A type name shorter than four
            // letters would make Substring throw.
            show.MusicName = "Music" + typeof(T).Name.Substring("Show".Length);
            // The return button calls the Show component's Return method, with no arguments.
            show.ReturnRect = (RectTransform)Btn("Return", c, 0, 0, show, "Return").transform;
            show.Tip = Tip(c, "Tip");
            // TipRect and Tip.ScoreRect are one transform, the tip's own, as Tip sets it.
            show.TipRect = show.Tip.ScoreRect;
            // The score window is made hidden, 900 by 450, centred on the canvas.
            show.ScoreObj = Obj("Score", c, 0, 0, 900, 450, false);
            show.ScoreRect = (RectTransform)show.ScoreObj.transform;
            ScoreStar stars = show.ScoreStar = Serialized(show.ScoreObj.AddComponent<ScoreStar>());
            // The three stars sit at x -225, 0 and 225 in the score window. Each is stored both in
            // the Stars array and in its own field, so both name the same Image.
            stars.Stars = new[] { stars.Star1 = Picture("Star1", show.ScoreRect, -225), stars.Star2 = Picture("Star2", show.ScoreRect), stars.Star3 = Picture("Star3", show.ScoreRect, 225) };
            stars.SilhouetteMat = new Material("Silhouette");
            stars.Sound = "Stars";
            // The hand starts hidden, 180 by 180, with its mover and image on the same object. The
            // touch mark is its child, so it moves with the hand.
            HandTest hand = show.Hand = Obj("Hand", c, 0, 0, 180, 180, false).AddComponent<HandTest>();
            hand.RectT = (RectTransform)hand.transform;
            hand.MoveHand = hand.gameObject.AddComponent<MoveAuto>();
            hand.HandImg = hand.gameObject.AddComponent<Image>();
            hand.HandImg.sprite = new Sprite("Hand");
            hand.TouchImg = Picture("Touch", hand.transform, 0, 0, 90, 90);
            hand.SetType = 1;
            hand.MoveSpeed = 0.05f;
            hand.EndShow = true;
            hand.Uniform = true;
            hand.DelayTime = 0.5f;
            return show;
        }

        /// MfdJM: count what falls into the boxes, choose the number among the answers below.
        static void MfdJMScene()
        {
            ShowJM show = GameScene<ShowJM>(out Transform c);
            MakeJM ui = show.DrawUI;
            // Box spans the whole 1920 by 1080 design area and is the parent of the falling items.
            ui.Box = Rect("Box", c, 0, 0, Design.x, Design.y);
            ui.ItemParent = ui.Box;
            // Box1 and Box2, 600 wide at x -345 and 345, cover -645 to -45 and 45 to 645. That
            // leaves a 90-pixel gap at the centre, where the 90-wide Add and Subtract signs sit.
            // Box3, 1260 wide, spans both, and all three start hidden.
            ui.Box3 = Rect("Box3", ui.Box, 0, 135, 1260, 630, false);
            ui.Box1 = Rect("Box1", ui.Box, -345, 135, 600, 630, false);
            ui.Box2 = Rect("Box2", ui.Box, 345, 135, 600, 630, false);
            ui.Add = Picture("Add", ui.Box, 0, 135, 90, 90, false).gameObject;
            ui.Subtract = Picture("Subtract", ui.Box, 0, 135, 90, 90, false).gameObject;
            // The answers' row, 1500 by 270, is centred at y -375, so its bottom edge lies at
            // -510, 30 pixels above the bottom of the 1080-high design area.
            ui.ResultBox = Rect("ResultBox", ui.Box, 0, -375, 1500, 270);
            ui.BtnSprite = new Sprite("AnswerBack");
            ui.BtnSelectSprite = new Sprite("AnswerSelect");
            // Entry i of this list is the picture named Dice followed by i, for i from 0 to 9.
            ui.ResultSprites = SpriteList(ui.Box.gameObject, Dice);
            ui.DropDownSound = "Drop";
            ui.deltaTime = 0.05f;
            ui.deltaSpeed = 0.05f;
            ui.Props.TargetCount = 20;
            ui.Props.ResultCount = 5;
            // The result text area sits on the canvas rather than in Box. Its number object is
            // made hidden inside it and gets the three-digit NumItem from Digits.
            show.ResultTextRect = Rect("ResultText", c, 0, 0, 300, 180);
            show.ResultObj = Obj("ResultObj", show.ResultTextRect, 0, 0, 300, 180, false);
            show.NumResult = Digits(show.ResultObj);
        }

        /// MfdXHC: a dragon of numbered cars passes; drag the numbers into its empty cars.
        static void MfdXHCScene()
        {
            ShowXHC show = GameScene<ShowXHC>(out Transform c);
            show.DragonInSound = "DragonIn";
            MakeXHC ui = show.DrawUI;
            // Unlike the other games, this one also sets the Make object's own parents to the
            // canvas.
            ui.TopParent = ui.SourceParent = (RectTransform)c;
            // RectBox is a full-width band 390 high, centred at y -108, so it spans y -303 to 87.
            ui.RectBox = Rect("RectBox", c, 0, -108, Design.x, 390);
            ui.TargetBox = Rect("TargetBox", c, 0, 330, 1200, 300, false);
            // SourceBox is centred at y 750 and is 300 high, so it spans 600 to 900, wholly above
            // the design area's top edge at 540.
            ui.SourceBox = Rect("SourceBox", c, 0, 750, 300, 300);
            // ResultValue is an ImgCBox added to a bare hidden 100-by-100 object rather than a
            // copy of the ImgComBox1 prefab, so none of the prefab's pictures, number or movers
            // are made for it.
            ui.ResultValue = Obj("ResultValue", c, active: false).AddComponent<ImgCBox>();
            ui.Props.TargetGridRow = 1;
            ui.Props.TargetCount = 4;
            ui.Props.ResultCount = 9;
            // The dragon's area is full width and 600 high, centred on the canvas, and the Dragon
            // component lives on the same object.
            ui.DragonRect = Rect("Dragon", c, 0, 0, Design.x, 600);
            Dragon dragon = ui.DragonObj = ui.DragonRect.gameObject.AddComponent<Dragon>();
            // Five cars of 195 by 270 lie between a head and a tail of 150 by 300 each. Together
            // their widths measure 150 + 5 × 195 + 150 = 1275 pixels.
            dragon.BodyLen = 5;
            dragon.BodyW = 195;
            dragon.BodyH = 270;
            dragon.HeadW = dragon.TailW = 150;
            dragon.HeadH = dragon.TailH = 300;
            // BMove sits on the body object, full width and 300 high, so the body moves apart from
            // the dragon's own rect.
            dragon.BodyObj = Obj("Body", ui.DragonRect, 0, 0, Design.x, 300);
            dragon.BodyTrans = (RectTransform)dragon.BodyObj.transform;
            dragon.BMove = dragon.BodyObj.AddComponent<MoveAuto>();
            dragon.BMove.EndShow = true;
            dragon.HeadSprite = new Sprite("DragonHead");
            dragon.BodySprite = new Sprite("DragonBody");
            dragon.TailSprite = new Sprite("DragonTail");
            dragon.BodyNumKQSprite = new Sprite("EmptyCar");
            dragon.BodyNumGDSprite = new Sprite("NumberCar");
            dragon.BodyNumCurSprite = new Sprite("CountedCar");
        }

        /// MfdDBC: a boat docks; drag boxes of things into it until it holds the number shown, then OK.
        static void MfdDBCScene()
        {
            ShowDBC show = GameScene<ShowDBC>(out Transform c);
            show.BoatInSound = "BoatIn";
            MakeDBC ui = show.DrawUI;
            ui.ItemParent = c;
            // The boat docks at the top (Boat.Start), its height given by the scene: the two-box boat (Boat.InitSize(2)) must fit above the row.
            ui.BoatRect = Rect("Boat", c, 0, 0, 1500, 900);
            // The Boat component shares the boat rect's object and is also handed that rect; its
            // mover is on the same object.
            Boat boat = ui.BoatObj = ui.BoatRect.gameObject.AddComponent<Boat>();
            boat.BoatRect = ui.BoatRect;
            boat.MoveObj = boat.gameObject.AddComponent<MoveAuto>();
            // The three boat pieces share the 1024 width. Their heights, 100, 380 and 100, add up
            // to 580, less than the boat rect's 900, and all three are placed at its centre here.
            boat.BoatTop = Picture("BoatTop", ui.BoatRect, 0, 0, 1024, 100).rectTransform;
            boat.BoatMiddle = Picture("BoatMiddle", ui.BoatRect, 0, 0, 1024, 380).rectTransform;
            boat.BoatBottom = Picture("BoatBottom", ui.BoatRect, 0, 0, 1024, 100).rectTransform;
            // RectBox and the result areas below are children of the boat rect, so they travel
            // with the boat.
            ui.RectBox = Rect("RectBox", ui.BoatRect, 0, 0, 1024, 650);
            ui.ResultBox = Rect("ResultBox", ui.BoatRect, 0, 0, 900, 360, false);
            // ResultBox1 and ResultBox2 are 300 high at y 162 and -162. They span 12 to 312 and
            // -312 to -12, with a 24-pixel gap between them, and both start hidden, as does
            // ResultBox.
            ui.ResultBox1 = Rect("ResultBox1", ui.BoatRect, 0, 162, 750, 300, false);
            ui.ResultBox2 = Rect("ResultBox2", ui.BoatRect, 0, -162, 750, 300, false);
            // BoatResult and BoatTarget cover the same 1500 by 600 area at the boat's centre.
            ui.BoatRsult = Rect("BoatResult", ui.BoatRect, 0, 0, 1500, 600);
            ui.BoatTarget = Rect("BoatTarget", ui.BoatRect, 0, 0, 1500, 600);
            // The row of boxes, 1650 by 150 at y -465, spans -540 to -390, so it sits on the
            // bottom edge of the design area.
            ui.TargetBox = Rect("TargetBox", c, 0, -465, 1650, 150);
            // SourceBox is centred at x -1200, so its 150 width spans -1275 to -1125, wholly left
            // of the -960 edge.
            ui.SourceBox = Rect("SourceBox", c, -1200, -465, 150, 150);
            ui.BoxBack = Sprites("Box1", "Box2", "Box3");
            ui.Props.TargetGridRow = 1;
            ui.Props.TargetGridCol = 5;
            ui.Props.TargetCount = 30;
            ui.Props.ResultCount = 20;
            // The result message starts hidden. Its number shows text only, and its OK button
            // calls Submit on the Show component.
            show.ResultMsgRect = Rect("ResultMsg", c, 0, 0, 450, 300, false);
            ui.ResultNum = PictureBox("ResultNum", show.ResultMsgRect);
            ui.ResultNum.ShowMode = enum_ImageMode.OnlyText;
            Btn("BtnOK", show.ResultMsgRect, 0, -120, show, "Submit");
        }

        /// A KLD game's button that plays the round again: hidden until the round waits for its answer.
        static GameObject RedoButton(ShowObjInGrid show, Transform c)
        {
            // The 160-by-80 button at (810, 450) has its right edge at 890 and its top at 490,
            // inside the design area's half-sizes of 960 and 540. It calls the Show component's
            // ReDoit.
            GameObject redo = Btn("Redo", c, 810, 450, show, "ReDoit");
            redo.SetActive(false);
            return redo;
        }

        /// A number that counts up by itself (NumAuto), its digit pictures and sprites.
        static NumAuto Counter(string name, Transform parent)
        {
            // Built the same way as Digits, on a 240-by-150 object, with NumAuto in place of
            // NumItem and one list given to both NumW and NumB.
            GameObject obj = Obj(name, parent, 0, 0, 240, 150);
            NumAuto num = obj.AddComponent<NumAuto>();
            num.NumImg = DigitImages(obj);
            num.NumRect = Array.ConvertAll(num.NumImg, i => i.rectTransform);
            num.NumW = num.NumB = SpriteList(obj, Numerals);
            return num;
        }

        /// KldKLXW: groups of things go into the house (and some come out); choose how many are inside.
        static void KldKLXWScene()
        {
            ShowKLXW show = GameScene<ShowKLXW>(out Transform c);
            show.Redo = RedoButton(show, c);
            MakeKLXW ui = show.DrawUI;
            ui.ItemParent = c;
            ui.ResultBox = Rect("ResultBox", c, 0, -405, 1500, 240);
            // The house, 600 by 450 at the centre, spans y -225 to 225. The door, 120 by 180 at y
            // -135 inside it, spans -225 to -45, so its bottom lines up with the house's bottom
            // edge.
            ui.HouseRect = Picture("House", c, 0, 0, 600, 450).rectTransform;
            ui.HousePostion = Rect("Door", ui.HouseRect, 0, -135, 120, 180);
            // The scale and move controllers sit on the house object, so the door, its child,
            // follows both.
            ui.HouseScale = ui.HouseRect.gameObject.AddComponent<ScaleAuto>();
            ui.HouseMove = ui.HouseRect.gameObject.AddComponent<MoveAuto>();
            ui.Props.TargetCount = 1;
            ui.Props.ResultCount = 5;
            // The dice list goes on the canvas, which already holds the five item pictures from
            // GameScene, so the canvas ends up with two GameSprites components.
            ui.ResultSprites = SpriteList(c.gameObject, Dice);
        }

        /// KldZMC: things in two boxes drop into baskets that count them; choose how many in all (or how many more).
        static void KldZMCScene()
        {
            ShowZMC show = GameScene<ShowZMC>(out Transform c);
            show.Redo = RedoButton(show, c);
            MakeZMC ui = show.DrawUI;
            ui.Box = Rect("Box", c, 0, 0, Design.x, Design.y);
            ui.ItemParent = ui.Box;
            ui.ResultBox = Rect("ResultBox", ui.Box, 0, -405, 1500, 240);
            // Both boxes and both baskets are made at Box's centre with the default 100-by-100
            // size; only their controllers and the baskets' counters are added here.
            ui.Box1 = Picture("Box1", ui.Box).rectTransform;
            ui.Box1Scale = ui.Box1.gameObject.AddComponent<ScaleAuto>();
            ui.Box2 = Picture("Box2", ui.Box).rectTransform;
            ui.Box2Scale = ui.Box2.gameObject.AddComponent<ScaleAuto>();
            ui.Basket1 = Picture("Basket1", ui.Box).rectTransform;
            ui.Basket1Move = ui.Basket1.gameObject.AddComponent<MoveAuto>();
            // Each basket's counter is its child, so it moves with the basket's MoveAuto.
            ui.Basket1Num = Counter("Basket1Num", ui.Basket1);
            ui.Basket2 = Picture("Basket2", ui.Box).rectTransform;
            ui.Basket2Move = ui.Basket2.gameObject.AddComponent<MoveAuto>();
            ui.Basket2Num = Counter("Basket2Num", ui.Basket2);
            // The Add and Subtract signs are 120 by 120, start hidden and each get their own
            // ScaleAuto.
            ui.Addobj = Picture("Add", ui.Box, 0, 0, 120, 120, false).gameObject;
            ui.AddScale = ui.Addobj.AddComponent<ScaleAuto>();
            ui.Subobj = Picture("Subtract", ui.Box, 0, 0, 120, 120, false).gameObject;
            ui.SubScale = ui.Subobj.AddComponent<ScaleAuto>();
            ui.Props.TargetCount = 20;
            ui.Props.ResultCount = 5;
            ui.ResultSprites = SpriteList(ui.Box.gameObject, Dice);
        }

        /// KldFP: things are shown in boxes that turn over and hide them; choose how many there were.
        static void KldFPScene()
        {
            ShowFP show = GameScene<ShowFP>(out Transform c);
            show.Redo = RedoButton(show, c);
            MakeFP ui = show.DrawUI;
            ui.Box = Rect("Box", c, 0, 0, Design.x, Design.y);
            ui.ItemParent = ui.Box;
            ui.ResultBox = Rect("ResultBox", ui.Box, 0, -405, 1500, 240);
            // The three boxes are made alike, at Box's centre with the default size, each with a
            // RotationAuto and a MoveAuto on its own object.
            ui.Box1 = Picture("Box1", ui.Box).rectTransform;
            ui.Box1Rotation = ui.Box1.gameObject.AddComponent<RotationAuto>();
            ui.Box1Move = ui.Box1.gameObject.AddComponent<MoveAuto>();
            ui.Box2 = Picture("Box2", ui.Box).rectTransform;
            ui.Box2Rotation = ui.Box2.gameObject.AddComponent<RotationAuto>();
            ui.Box2Move = ui.Box2.gameObject.AddComponent<MoveAuto>();
            ui.Box3 = Picture("Box3", ui.Box).rectTransform;
            ui.Box3Rotation = ui.Box3.gameObject.AddComponent<RotationAuto>();
            ui.Box3Move = ui.Box3.gameObject.AddComponent<MoveAuto>();
            ui.Props.TargetCount = 30;
            ui.Props.ResultCount = 5;
            ui.ResultSprites = SpriteList(ui.Box.gameObject, Dice);
        }

        /// DfcMTT: drag the top of the tower up or down until it has the number shown, then OK.
        static void DfcMTTScene()
        {
            ShowMTT show = GameScene<ShowMTT>(out Transform c);
            MakeMTT ui = show.DrawUI;
            // TA spans the design area, and its MoveAuto carries what is parented to it: the
            // target column, the base, the top, and the fixed and target numbers.
            ui.TA = Rect("TA", c, 0, 0, Design.x, Design.y);
            ui.ItemParent = ui.TA;
            ui.TAMoveAuto = ui.TA.gameObject.AddComponent<MoveAuto>();
            // The target column, 160 by 910 at the centre, spans y -455 to 455.
            ui.TargetRect = Rect("TargetRect", ui.TA, 0, 0, 160, 910);
            ui.TADB = Picture("TADB", ui.TA, 0, 0, 400, 100).rectTransform;
            ui.TATop = Picture("TATop", ui.TA, 0, 0, 160, 64).rectTransform;
            // The tower top has the column's 160 width, and its BaseItem is pointed at the top's
            // own rect.
            ui.TATopMove = ui.TATop.gameObject.AddComponent<BaseItem>();
            ui.TATopMove.Trans = ui.TATop;
            // A radius of 64 makes a circle 128 across: wider than the top's 64 height, narrower
            // than its 160 width.
            ui.TATop.gameObject.AddComponent<CircleCollider2D>().radius = 64;
            ui.FixedNumMsg = PictureBox("FixedNum", ui.TA);
            ui.TargetNumMsg = PictureBox("TargetNum", ui.TA);
            // The result message sits on the canvas rather than in TA, so TA's movement does not
            // carry it; it has a MoveAuto of its own.
            ui.ResultMsgRect = Rect("ResultMsg", c, 0, 0, 300, 200);
            ui.ResultMove = ui.ResultMsgRect.gameObject.AddComponent<MoveAuto>();
            ui.ResultNumMsg = PictureBox("ResultNum", ui.ResultMsgRect);
            // The counter is built on the canvas and then hidden.
            ui.NumAutoShow = Counter("Count", c);
            ui.NumAutoShow.gameObject.SetActive(false);
            ui.OneSprite = new Sprite("Block1");
            ui.TwoSprite = new Sprite("Block2");
            ui.Props.TargetCount = 26;
            // The OK button at (810, -450) sits in the bottom-right corner and calls Submit on the
            // Show component.
            Btn("BtnOK", c, 810, -450, show, "Submit");
        }

        /// A drop zone: a picture with a trigger collider of its size, an ItemTrigger and a BaseItem.
        static ItemTrigger DropZone(string name, Transform parent, float x, float y, float w, float h)
        {
            Image zone = Picture(name, parent, x, y, w, h);
            // The collider takes the same w and h as the picture, so the trigger area matches what
            // is drawn. isTrigger makes it report overlaps rather than block other bodies.
            BoxCollider2D area = zone.gameObject.AddComponent<BoxCollider2D>();
            area.size = new Vector2(w, h);
            area.isTrigger = true;
            zone.gameObject.AddComponent<BaseItem>().Trans = zone.rectTransform;
            // The ItemTrigger is returned rather than the picture, and callers reach the zone's
            // transform through it, as DfcQQB and DfcTLQ do with GetTrans.
            return zone.gameObject.AddComponent<ItemTrigger>();
        }

        /// DfcQQB: balls of ones and tens on the left of the balance; drag as many into the right pans, then OK.
        static void DfcQQBScene()
        {
            ShowQQB show = GameScene<ShowQQB>(out Transform c);
            MakeQQB ui = show.DrawUI;
            // GameItem spans the design area and holds both the balance and the target area, while
            // the items themselves are parented on the canvas.
            ui.GameItem = Rect("GameItem", c, 0, 0, Design.x, Design.y);
            ui.ItemParent = c;
            ui.QQB = Rect("QQB", ui.GameItem, 0, 0, Design.x, Design.y);
            ui.QQBScale = ui.QQB.gameObject.AddComponent<ScaleAuto>();
            // The stand, 200 by 500 at y -100, spans -350 to 150; the beam, 1400 by 40, is centred
            // at 0.
            ui.QQB2 = Picture("Stand", ui.QQB, 0, -100, 200, 500).rectTransform;
            ui.QQB1 = Picture("Beam", ui.QQB, 0, 0, 1400, 40).rectTransform;
            // The RotationAuto is on the beam, and all four pans are the beam's children, so they
            // tilt with it.
            ui.QQBRotation = ui.QQB1.gameObject.AddComponent<RotationAuto>();
            ui.Box1 = Picture("Box1", ui.QQB1, 0, 0, 240, 500).rectTransform;
            ui.Box2 = Picture("Box2", ui.QQB1, 0, 0, 240, 500).rectTransform;
            // The two right pans are drop zones. Their transform and BaseItem are read back from
            // the zone objects that DropZone made.
            ui.Box3Triger = DropZone("Box3", ui.QQB1, 0, 0, 240, 500);
            ui.Box3 = ui.Box3Triger.GetTrans();
            ui.Box3Item = ui.Box3.GetComponent<BaseItem>();
            ui.Box4Triger = DropZone("Box4", ui.QQB1, 0, 0, 240, 500);
            ui.Box4 = ui.Box4Triger.GetTrans();
            ui.Box4Item = ui.Box4.GetComponent<BaseItem>();
            ui.TargetBox = Rect("TargetBox", ui.GameItem, 0, 0, Design.x, Design.y);
            ui.TargetScale = ui.TargetBox.gameObject.AddComponent<ScaleAuto>();
            // The ones and tens targets, 600 by 300 each, are both placed at the centre of
            // TargetBox, which has its own ScaleAuto.
            ui.TargetOne = Picture("TargetOne", ui.TargetBox, 0, 0, 600, 300).rectTransform;
            ui.TargetTen = Picture("TargetTen", ui.TargetBox, 0, 0, 600, 300).rectTransform;
            ui.OneBallSprite = new Sprite("Ball1");
            ui.TenBallSprite = new Sprite("Ball10");
            ui.Props.TargetCount = 20;
            ui.Props.ResultCount = 20;
            // The OK button starts hidden, and the Show component keeps its rect.
            GameObject ok = Btn("OkBtn", c, 0, 0, show, "Submit");
            ok.SetActive(false);
            show.OkBtn = (RectTransform)ok.transform;
            ui.ResultBox = PictureBox("ResultBox", c);
            ui.ResultBox.gameObject.SetActive(false);
            // The Bell sits on the OK button's object. It is given the Image that Btn made for the
            // button and the hidden result box.
            Bell bell = ok.AddComponent<Bell>();
            bell.OkBtn = ok.GetComponent<Image>();
            bell.Num = ui.ResultBox;
            bell.Hilhlight = new Material("Highlight");
        }

        /// A ButtonItem held down by a finger: a picture with a collider of its size.
        static ButtonItem HeldButton(string name, Transform parent, float x, float y)
        {
            // The collider matches the 150-by-150 picture. No Button component is added, so Host's
            // tap and press, which look for Button components, never invoke this object directly.
            Image img = Picture(name, parent, x, y, 150, 150);
            img.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(150, 150);
            ButtonItem button = img.gameObject.AddComponent<ButtonItem>();
            button.Trans = img.rectTransform;
            button.ButtonImg = img;
            return button;
        }

        /// DfcTLQ: scroll the row of numbered balls with the arrows, drag the answer into the basket.
        static void DfcTLQScene()
        {
            ShowTLQ show = GameScene<ShowTLQ>(out Transform c);
            // The arrows sit at x -800 and 800, level with the row at y -300.
            show.Left = HeldButton("Left", c, -800, -300);
            show.Right = HeldButton("Right", c, 800, -300);
            MakeTLQ ui = show.DrawUI;
            ui.ItemParent = c;
            // the row: 7 balls at the pitch that ScrollBall wraps them by (half an ItemSize)
            ui.HL = Rect("HL", c, 0, -300, 896, 220);
            // TargetRect shares the row's centre and 896 width but is 200 high against HL's 220.
            // 896 over the 7 columns set below gives 128 per ball.
            ui.TargetRect = Rect("TargetRect", c, 0, -300, 896, 200);
            ui.Props.TargetGridRow = 1;
            ui.Props.TargetGridCol = 7;
            ui.Props.TargetCount = 20;
            // The basket is a 400-by-300 drop zone at y 100, between the row at -300 and the
            // numbers at 400.
            ui.BoxTriger = DropZone("Basket", c, 0, 100, 400, 300);
            ui.BaseketRect = ui.BoxTriger.GetTrans();
            // The two numbers sit at x -300 and 300 on y 400, and the Add and Subtract signs, both
            // left visible, sit between them at x 0.
            ui.SZ1 = PictureBox("SZ1", c, -300, 400);
            ui.SZ2 = PictureBox("SZ2", c, 300, 400);
            // PictureBox activates its copy, so the result number is hidden again straight after.
            ui.ResultNum = PictureBox("ResultNum", c);
            ui.ResultNum.gameObject.SetActive(false);
            ui.AddImg = Picture("Add", c, 0, 400, 120, 120).gameObject;
            ui.SubImg = Picture("Subtract", c, 0, 400, 120, 120).gameObject;
            ui.TargetSprite = new Sprite("Ball");
            ui.CLSprites = Sprites("Wheel1", "Wheel2", "Wheel3");
            // The wheel strip, 896 by 60 at y -450, matches the row's width and lies below it.
            ui.CLImage = Picture("Wheel", c, 0, -450, 896, 60);
        }

        /// The SZJL games' parts: the calculation box (it slides in), the answers' row below it, the submit button.
        static RectTransform CalBox(ShowObjInGrid show, MakeObjInGrid ui, Transform c, out RectTransform results, out RectTransform submit)
        {
            // The Make's item parent and answer count are set once here for the three SZJL games.
            // The answers' row spans y -475 to -225, and the calculation box returned below spans
            // -200 to 200.
            ui.ItemParent = c;
            ui.Props.ResultCount = 5;
            results = Rect("ResultRect", c, 0, -350, 1500, 250);
            // The submit button is placed at the canvas centre, where the calculation box made
            // next also sits.
            submit = (RectTransform)Btn("Submit", c, 0, 0, show, "Submit").transform;
            return Rect("CalBox", c, 0, 0, 1500, 400);
        }

        /// SzjlSZJJF: a sum with its answer missing; drag the answer into the box, then submit.
        static void SzjlSZJJFScene()
        {
            ShowSZJJF show = GameScene<ShowSZJJF>(out Transform c);
            MakeSZJJF ui = show.DrawUI;
            // ui.ResultRect and show.SubmitRect are fields passed as out arguments, so CalBox
            // writes into them directly.
            ui.CalBoxRect = CalBox(show, ui, c, out ui.ResultRect, out show.SubmitRect);
            ui.CalBoxMove = ui.CalBoxRect.gameObject.AddComponent<MoveAuto>();
            // The sum's places are 256 pixels apart on y 50: first number at -512, sign at -256,
            // second number at 0, equals at 256, and the answer's drop zone at 512.
            ui.Num1Box = PictureBox("Num1", ui.CalBoxRect, -512, 50);
            ui.CalTag = Picture("CalTag", ui.CalBoxRect, -256, 50);
            // CalSprite holds the sign pictures in the order Plus, Minus.
            ui.CalSprite = Sprites("Plus", "Minus");
            ui.Num2Box = PictureBox("Num2", ui.CalBoxRect, 0, 50);
            Picture("Equals", ui.CalBoxRect, 256, 50);
            ui.ResultNumBox = DropZone("ResultNumBox", ui.CalBoxRect, 512, 50, 250, 250);
        }

        /// SzjlSZTK: fill all three places of a sum with the numbers below, then submit.
        static void SzjlSZTKScene()
        {
            ShowSZTK show = GameScene<ShowSZTK>(out Transform c);
            MakeSZTK ui = show.DrawUI;
            ui.CalBoxRect = CalBox(show, ui, c, out ui.ResultRect, out show.SubmitRect);
            ui.CalBoxMove = ui.CalBoxRect.gameObject.AddComponent<MoveAuto>();
            // The three number places are 250-by-250 drop zones at -512, 0 and 512. The sign and
            // equals pictures between them, at -256 and 256, are plain pictures.
            ui.SZ = new[] { DropZone("SZ1", ui.CalBoxRect, -512, 50, 250, 250), DropZone("SZ2", ui.CalBoxRect, 0, 50, 250, 250), DropZone("SZ3", ui.CalBoxRect, 512, 50, 250, 250) };
            ui.CalTag = Picture("CalTag", ui.CalBoxRect, -256, 50);
            ui.CalSprite = Sprites("Plus", "Minus");
            Picture("Equals", ui.CalBoxRect, 256, 50);
        }

        /// SzjlSZZH: a number and one of its parts; drag the other parts into the empty places, then submit.
        static void SzjlSZZHScene()
        {
            ShowSZZH show = GameScene<ShowSZZH>(out Transform c);
            MakeSZZH ui = show.DrawUI;
            ui.CalBoxRect = CalBox(show, ui, c, out ui.ResultRect, out show.SubmitRect);
            ui.CalBoxMove = ui.CalBoxRect.gameObject.AddComponent<MoveAuto>();
            // The total sits at y 250, above the calculation box's top edge at 200. It shows
            // outside the box yet moves with it.
            ui.TotalNum = PictureBox("TotalNum", ui.CalBoxRect, 0, 250);
            ui.ResultNum = PictureBox("ResultNum", ui.CalBoxRect);
            ui.ResultNum.gameObject.SetActive(false);
            // ZHK2 and ZHK3 are hidden bars, 900 by 100, at y 100.
            ui.ZHK2 = Picture("ZHK2", ui.CalBoxRect, 0, 100, 900, 100, false).gameObject;
            ui.ZHK3 = Picture("ZHK3", ui.CalBoxRect, 0, 100, 900, 100, false).gameObject;
            // Both empty places are made at the box's centre with the same size.
            ui.SZ = new[] { DropZone("SZ1", ui.CalBoxRect, 0, 0, 250, 250), DropZone("SZ2", ui.CalBoxRect, 0, 0, 250, 250) };
            ui.Props.TargetCount = 1;
        }
    }
}
