// Stand-in for the Unity engine (UnityEngine.UI): images, texts, input fields, buttons, the canvas scaler.
// Nothing is drawn: the host prints what is active.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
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
        public string text = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> _calls = new List<Action>();
            public void AddListener(Action call) { _calls.Add(call); }
            public void RemoveAllListeners() { _calls.Clear(); }
            public void Invoke() { foreach (Action a in _calls.ToArray()) a(); }
        }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
