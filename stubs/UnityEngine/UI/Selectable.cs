// Stand-in for UnityEngine.UI's controls: Selectable, Button, Toggle, Slider, Scrollbar and
// ScrollRect. They keep their state; setting a value that changes it calls the listeners, and a left
// click on an interactable button calls onClick's, as Unity does.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || !interactable) return;
            onClick.Invoke();
        }

        internal override void ResetForClone() { base.ResetForClone(); onClick = new ButtonClickedEvent(); }
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        bool on = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }

        internal override void ResetForClone() { base.ResetForClone(); onValueChanged = new ToggleEvent(); }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        float current, min, max = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get => min; set { min = value; Set(current); } }
        public float maxValue { get => max; set { max = value; Set(current); } }
        public float value { get => current; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, min, max);
            if (current == v) return;
            current = v;
            onValueChanged.Invoke(v);
        }

        internal override void ResetForClone() { base.ResetForClone(); onValueChanged = new SliderEvent(); }
    }

    public class Scrollbar : Selectable
    {
        float current, barSize = 0.2f;
        public float value { get => current; set => current = Mathf.Clamp01(value); }
        public float size { get => barSize; set => barSize = Mathf.Clamp01(value); }
    }

    public class ScrollRect : UIBehaviour
    {
        public Scrollbar verticalScrollbar { get; set; }
    }
}
