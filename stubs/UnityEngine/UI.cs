// Stand-in for the Unity engine, not Unity: the UI components and events that the game calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void RemoveAllListeners() => calls = null;
        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void RemoveAllListeners() => calls = null;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on;
        ToggleGroup inGroup;

        // Turning one on in a group turns the others off.
        public bool isOn
        {
            get => on;
            set
            {
                // Switching a toggle off always works here, unlike Unity, whose ToggleGroup keeps
                // one toggle on unless allowSwitchOff is set.
                if (on == value) return;
                on = value;
                if (on && inGroup != null) foreach (Toggle t in inGroup.toggles.Where(t => t != this).ToList()) t.isOn = false;
                onValueChanged.Invoke(on);
            }
        }

        public ToggleGroup group
        {
            get => inGroup;
            set { inGroup?.toggles.Remove(this); inGroup = value; inGroup?.toggles.Add(this); }
        }
    }

    public class ToggleGroup : Behaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }
}
