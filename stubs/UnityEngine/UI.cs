// Stand-in for Unity's UI package (UnityEngine.UI): the widgets the project's screens use, holding
// their state; the player prints them and presses them.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    /// <summary>Turning a toggle of a group on turns the group's other toggles off.</summary>
    public class Toggle : Selectable
    {
        bool _isOn;

        ToggleGroup _group;

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                _isOn = value;
                if (value && _group != null)
                {
                    _group.toggles.FindAll(t => t != this).ForEach(t => t._isOn = false);
                }
            }
        }

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                _group?.toggles.Remove(this);
                _group = value;
                _group?.toggles.Add(this);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public int value;
    }

    public class InputField : Selectable
    {
        public string text = string.Empty;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
