// Stand-in for FairyGUI (the UI library), written for this project: Stage, GRoot, the per-frame Timers and delayed calls (GTween), and the small config types.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class Stage
    {
        private static readonly Stage _inst = new Stage();
        private static StageUpdater _updater;

        /// <summary>While the updater is missing (or destroyed) this makes one: a DontDestroyOnLoad "Stage" running Timers each frame.</summary>
        public static Stage inst
        {
            get
            {
                if (_updater == null)
                {
                    var go = new GameObject("Stage");
                    _updater = go.AddComponent<StageUpdater>();
                    UnityEngine.Object.DontDestroyOnLoad(go);
                }
                return _inst;
            }
        }

        public float soundVolume { get; set; } = 1;
        /// <summary>Where the touch is, in screen pixels; the setter is for the host.</summary>
        public Vector2 touchPosition { get; set; }

        /// <summary>Host only: a fresh GRoot, no packages, extensions or timers, default stage values.</summary>
        public static void Reset()
        {
            GRoot.Reset();
            UIPackage.Reset();
            UIObjectFactory.Reset();
            Timers.Reset();
            UIConfig.buttonSound = null;
            _inst.touchPosition = new Vector2(0, 0);
            _inst.soundVolume = 1;
        }
    }

    internal class StageUpdater : MonoBehaviour
    {
        void Update()
        {
            Timers.inst.Update();
        }
    }

    public class UIContentScaler
    {
        public enum ScreenMatchMode { MatchWidthOrHeight }
    }

    public class GRoot : GComponent
    {
        private static GRoot _inst;
        private bool _scaled;

        public static GRoot inst
        {
            get
            {
                _ = Stage.inst;
                return _inst ??= new GRoot();
            }
        }

        internal static void Reset() { _inst = null; }

        public override float width { get => _scaled ? base.width : Screen.width; set => base.width = value; }
        public override float height { get => _scaled ? base.height : Screen.height; set => base.height = value; }

        /// <summary>Design size turned to the screen's orientation; size = screen / min(screen w/dw, screen h/dh).</summary>
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode)
        {
            float dw = designResolutionX, dh = designResolutionY;
            int sw = Screen.width, sh = Screen.height;
            if ((sw > sh && dw < dh) || (sw < sh && dw > dh))
            {
                float t = dw; dw = dh; dh = t;
            }
            float scale = System.Math.Min(sw / dw, sh / dh);
            base.width = sw / scale;
            base.height = sh / scale;
            _scaled = true;
        }
    }

    /// <summary>Per-frame work: update callbacks, then due tweens and delayed calls.</summary>
    public class Timers
    {
        private static Timers _inst = new Timers();
        private readonly List<TimerCallback> _updates = new List<TimerCallback>();
        private readonly List<GTweener> _tweeners = new List<GTweener>();

        public static Timers inst
        {
            get
            {
                _ = Stage.inst;
                return _inst;
            }
        }

        internal static void Reset() { _inst = new Timers(); }

        /// <summary>Calls callback(null) once a frame; adding it twice changes nothing.</summary>
        public void AddUpdate(TimerCallback callback)
        {
            if (!_updates.Contains(callback)) _updates.Add(callback);
        }

        public void Remove(TimerCallback callback)
        {
            _updates.Remove(callback);
        }

        internal GTweener AddTween(float duration, System.Action<float> onUpdate)
        {
            var t = new GTweener { duration = duration, onUpdate = onUpdate };
            _tweeners.Add(t);
            return t;
        }

        internal void Update()
        {
            foreach (TimerCallback cb in _updates.ToArray())
            {
                if (_updates.Contains(cb)) cb(null);
            }
            float dt = Time.deltaTime;
            foreach (GTweener t in _tweeners.ToArray())
            {
                t.elapsed += dt;
                // A small allowance so that summed frame times reach the duration on the expected frame.
                bool done = t.elapsed >= t.duration - 0.0001f;
                t.onUpdate?.Invoke(done ? 1 : t.elapsed / t.duration);
                if (done)
                {
                    _tweeners.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }

    public class GTween
    {
        public static GTweener DelayedCall(float delay)
        {
            return Timers.inst.AddTween(delay, null);
        }
    }

    public class GTweener
    {
        internal float duration;
        internal float elapsed;
        internal System.Action<float> onUpdate;
        internal GTweenCallback onComplete;

        public GTweener OnComplete(GTweenCallback callback)
        {
            onComplete = callback;
            return this;
        }
    }

    public class UIConfig
    {
        public static NAudioClip buttonSound;
    }

    public class NAudioClip
    {
    }
}
