// Stand-in for Unity's UI: Canvas, UI.Image, UI.Button (nothing drawn; clicks come from the player).
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image
        {
            get => (targetGraphic ?? (targetGraphic = GetComponent<Image>())) as Image;
            set => targetGraphic = value;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.Experimental.UIElements
{
    /// <summary>Only named as a field type by the scripts.</summary>
    public class Image { }
}
