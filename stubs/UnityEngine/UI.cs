// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): images, texts, the scroll
// view and event triggers, which call their click entries as Unity's event system does.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Font font;
    }

    /// <summary>
    /// Unlike Unity's ScrollRect, this holds values only: nothing here moves the content or slows
    /// velocity.
    /// </summary>
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public bool inertia = true;
        public Vector2 velocity;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerClick = 4 }

    public class BaseEventData { }

    public class EventTrigger : Behaviour
    {
        public class TriggerEvent
        {
            readonly List<Action<BaseEventData>> listeners = new List<Action<BaseEventData>>();
            public void AddListener(Action<BaseEventData> call) { listeners.Add(call); }
            public void Invoke(BaseEventData data) { foreach (Action<BaseEventData> call in listeners.ToArray()) call(data); }
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerClick(BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
                if (entry.eventID == EventTriggerType.PointerClick) entry.callback.Invoke(eventData);
        }
    }
}
