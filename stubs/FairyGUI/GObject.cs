// Stand-in for FairyGUI (the UI library), written for this project: the UI objects (GObject, GComponent and the kinds the panels use), kept as plain data with no drawing.
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class GObject
    {
        private float _z;

        public string name { get; set; }
        public bool visible { get; set; } = true;
        public bool enabled { get; set; } = true;
        public virtual string text { get; set; }
        public virtual string icon { get; set; }
        public float x { get; set; }
        public float y { get; set; }
        public virtual float width { get; set; }
        public virtual float height { get; set; }
        public float scaleX { get; set; } = 1;
        public float scaleY { get; set; } = 1;
        public GComponent parent { get; internal set; }

        public Vector3 position
        {
            get => new Vector3(x, y, _z);
            set { x = value.x; y = value.y; _z = value.z; }
        }

        public readonly EventListener onClick = new EventListener();
        public readonly EventListener onTouchBegin = new EventListener();
        public readonly EventListener onTouchMove = new EventListener();
        public readonly EventListener onTouchEnd = new EventListener();

        public GComponent asCom => this as GComponent;
        public GButton asButton => this as GButton;
        public GGraph asGraph => this as GGraph;
        public GList asList => this as GList;
        public GLoader asLoader => this as GLoader;
        public GTextField asTextField => this as GTextField;
        public GProgressBar asProgress => this as GProgressBar;

        public void SetScale(float sx, float sy) { scaleX = sx; scaleY = sy; }

        /// <summary>
        /// This tween changes the scale linearly from its current value to end, whereas FairyGUI's
        /// GTween defaults to a quad-out ease, so the middle frames differ.
        /// </summary>
        public GTweener TweenScale(Vector2 end, float duration)
        {
            float sx = scaleX, sy = scaleY;
            return Timers.inst.AddTween(duration, t => SetScale(sx + (end.x - sx) * t, sy + (end.y - sy) * t));
        }

        /// <summary>
        /// Here Dispose only takes the object out of its parent. FairyGUI's Dispose also removes
        /// its listeners and relations and disposes its display object.
        /// </summary>
        public virtual void Dispose()
        {
            parent?.RemoveChild(this);
        }

        internal virtual void Setup(XML xml)
        {
            name = xml.GetAttribute("name");
            x = xml.GetAttributeFloat("x", x);
            y = xml.GetAttributeFloat("y", y);
            width = xml.GetAttributeFloat("width", width);
            height = xml.GetAttributeFloat("height", height);
            visible = xml.GetAttribute("visible") != "false";
            string s = xml.GetAttribute("text");
            if (s != null) text = s;
        }
    }

    public class GComponent : GObject
    {
        private readonly List<GObject> _children = new List<GObject>();
        private readonly List<Controller> _controllers = new List<Controller>();
        private readonly List<Transition> _transitions = new List<Transition>();

        public int numChildren => _children.Count;
        public GObject GetChildAt(int index) => _children[index];
        public GObject GetChild(string name) => _children.Find(c => c.name == name);
        public Controller GetController(string name) => _controllers.Find(c => c.name == name);
        public Transition GetTransition(string name) => _transitions.Find(t => t.name == name);

        public GObject AddChild(GObject child)
        {
            child.parent?.RemoveChild(child);
            _children.Add(child);
            child.parent = this;
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            if (_children.Remove(child)) child.parent = null;
            return child;
        }

        public virtual void ConstructFromXML(XML xml)
        {
            Setup(xml);
            foreach (XML e in xml.Elements())
            {
                if (e.name == "controller")
                    _controllers.Add(new Controller { name = e.GetAttribute("name"), pageCount = (int)e.GetAttributeFloat("pages", 2) });
                else if (e.name == "transition")
                    _transitions.Add(new Transition { name = e.GetAttribute("name"), duration = e.GetAttributeFloat("duration") });
                else
                    AddChild(UIPackage.Build(e, null));
            }
        }
    }

    public enum ButtonMode { Common, Check }

    public class GButton : GComponent
    {
        private string _title;

        public string title
        {
            get => _title;
            set
            {
                _title = value;
                GObject t = GetChild("title");
                if (t != null) t.text = value;
            }
        }

        public override string text { get => title; set => title = value; }
        public bool selected { get; set; }
        public ButtonMode mode { get; set; }
        public float soundVolumeScale { get; set; } = 1;
        public readonly EventListener onChanged = new EventListener();

        public void FireClick()
        {
            if (mode == ButtonMode.Check)
            {
                selected = !selected;
                onChanged.Call();
            }
            onClick.Call();
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            mode = xml.GetAttribute("mode") == "check" ? ButtonMode.Check : ButtonMode.Common;
            if (_title != null) title = _title;
        }
    }

    public class GTextField : GObject
    {
    }

    public class GLoader : GObject
    {
        public string url { get; set; }
        public override string icon { get => url; set => url = value; }
    }

    public class GGraph : GObject
    {
        public GoWrapper nativeObject { get; private set; }
        public void SetNativeObject(GoWrapper wrapper) { nativeObject = wrapper; }
    }

    public class GoWrapper
    {
        public GameObject wrapTarget { get; set; }
        public GoWrapper(GameObject go) { wrapTarget = go; }
    }

    public class GProgressBar : GComponent
    {
        public double value { get; set; }
    }

    public class Controller
    {
        public string name;
        /// <summary>
        /// This is a plain field: setting it neither checks the range nor switches pages nor raises
        /// an event. FairyGUI's selectedIndex setter throws on an index outside the pages and fires
        /// onChanged.
        /// </summary>
        public int selectedIndex;
        public int pageCount;
    }

    public class Transition
    {
        public string name;
        public float duration;

        /// <summary>
        /// Play here only waits for duration and then calls onComplete, moving nothing. FairyGUI's
        /// Transition animates its items along the timeline before calling back.
        /// </summary>
        public void Play(PlayCompleteCallback onComplete)
        {
            GTween.DelayedCall(duration).OnComplete(() => onComplete?.Invoke());
        }
    }

    /// <summary>One real item object per index, kept and reused; so SetVirtual changes nothing.</summary>
    public class GList : GComponent
    {
        private readonly List<GObject> _items = new List<GObject>();
        private int _numItems;

        public string defaultItem { get; set; }
        public ListItemRenderer itemRenderer;

        public void SetVirtual() { }

        public int numItems
        {
            get => _numItems;
            set
            {
                while (_items.Count < value)
                {
                    GObject item = UIPackage.CreateObjectFromURL(defaultItem);
                    if (item == null) break;
                    _items.Add(item);
                }
                _numItems = System.Math.Min(value, _items.Count);
                for (int i = 0; i < _items.Count; i++)
                {
                    if (i >= _numItems) RemoveChild(_items[i]);
                    else if (_items[i].parent != this) AddChild(_items[i]);
                }
                RefreshVirtualList();
            }
        }

        public void RefreshVirtualList()
        {
            for (int i = 0; i < _numItems; i++) itemRenderer?.Invoke(i, _items[i]);
        }

        internal override void Setup(XML xml)
        {
            base.Setup(xml);
            defaultItem = xml.GetAttribute("defaultItem");
        }
    }
}
