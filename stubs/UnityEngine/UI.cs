// Stand-in for the Unity engine (UnityEngine.UI): images, texts, input fields, buttons, the canvas scaler.
// Nothing is drawn: the host prints what is active.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class InputField : MonoBehaviour
    {
        /// <summary>
        /// A plain field here: setting text runs no validation and raises no change event, unlike
        /// Unity's InputField.
        /// </summary>
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        /// A call wired in the editor: a method of an object by name; Instantiate points it into the copy.
        [Serializable]
        public class PersistentCall
        {
            public Object target;
            public string method;
            public object[] args;
        }

        [Serializable]
        public class ButtonClickedEvent
        {
            public PersistentCall[] persistent = new PersistentCall[0];
            [NonSerialized] List<Action> _calls = new List<Action>();

            public void AddPersistent(Object target, string method, params object[] args)
            {
                Array.Resize(ref persistent, persistent.Length + 1);
                persistent[persistent.Length - 1] = new PersistentCall { target = target, method = method, args = args };
            }
            public void AddListener(Action call) { _calls.Add(call); }
            public void RemoveAllListeners() { _calls.Clear(); }
            public void Invoke()
            {
                foreach (PersistentCall c in persistent)
                {
                    // Methods are found by name and argument count only, not by argument types as
                    // in Unity; with no match, First throws.
                    MethodInfo m = c.target.GetType().GetMethods().First(x => x.Name == c.method && x.GetParameters().Length == c.args.Length);
                    try { m.Invoke(c.target, c.args); }
                    catch (TargetInvocationException ex) { Debug.LogError(ex.InnerException.ToString()); }
                }
                foreach (Action a in _calls.ToArray()) a();
            }
        }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
