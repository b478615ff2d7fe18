// Stand-in for the Unity engine's UI and for TextMeshPro: the buttons, images, labels, input field
// and dropdown that the scripts read and write. The host clicks a button by invoking its onClick.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;

        public void AddListener(Action call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite overrideSprite;
    }

    public class Button : Component
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";
    }

    public class TMP_InputField : UnityEngine.Component
    {
        public string text = "";
    }

    public class TMP_Dropdown : UnityEngine.Component
    {
        public int value;
    }
}
