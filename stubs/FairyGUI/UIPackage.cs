// Stand-in for FairyGUI (the UI library), written for this project: UIPackage reads the view files (Resources/UI/*.xml) and builds UI objects from them; UIObjectFactory holds the extension types.
using System.Collections.Generic;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// A view file: &lt;package name="P"&gt; holding items (component, button, sound, ...) by name.
    /// Inside a component, each element is a child object of that kind, a controller or a transition.
    /// </summary>
    public class UIPackage
    {
        private static readonly Dictionary<string, UIPackage> _byPath = new Dictionary<string, UIPackage>();
        private static readonly Dictionary<string, UIPackage> _byName = new Dictionary<string, UIPackage>();

        private readonly Dictionary<string, XML> _items = new Dictionary<string, XML>();
        private readonly Dictionary<string, object> _assets = new Dictionary<string, object>();

        public string name { get; private set; }

        internal static void Reset()
        {
            _byPath.Clear();
            _byName.Clear();
        }

        /// <summary>Reads the Resources TextAsset once per path.</summary>
        public static UIPackage AddPackage(string assetPath)
        {
            if (_byPath.TryGetValue(assetPath, out UIPackage pkg)) return pkg;
            TextAsset asset = Resources.Load<TextAsset>(assetPath);
            // A missing package logs a warning and gives null here, whereas FairyGUI's AddPackage
            // throws when it cannot load the package.
            if (asset == null)
            {
                Debug.LogWarning("FairyGUI: package not found: " + assetPath);
                return null;
            }
            var root = new XML(asset.text);
            pkg = new UIPackage { name = root.GetAttribute("name") };
            foreach (XML item in root.Elements()) pkg._items[item.GetAttribute("name")] = item;
            _byPath[assetPath] = pkg;
            _byName[pkg.name] = pkg;
            return pkg;
        }

        public static GObject CreateObject(string pkgName, string resName)
        {
            XML item = FindItem(pkgName, resName);
            return item == null ? null : Build(item, "ui://" + pkgName + "/" + resName);
        }

        public static GObject CreateObjectFromURL(string url)
        {
            return SplitURL(url, out string pkgName, out string resName) ? CreateObject(pkgName, resName) : null;
        }

        /// <summary>A sound item gives an NAudioClip (the same one each time); other items give null.</summary>
        public static object GetItemAssetByURL(string url)
        {
            if (!SplitURL(url, out string pkgName, out string resName)) return null;
            XML item = FindItem(pkgName, resName);
            // Sound items are the only ones given an asset here. FairyGUI also returns loaded
            // assets for other kinds, such as textures for image items.
            if (item == null || item.name != "sound") return null;
            UIPackage pkg = _byName[pkgName];
            if (!pkg._assets.TryGetValue(resName, out object asset))
                pkg._assets[resName] = asset = new NAudioClip();
            return asset;
        }

        private static bool SplitURL(string url, out string pkgName, out string resName)
        {
            pkgName = resName = null;
            int slash = url != null && url.StartsWith("ui://") ? url.IndexOf('/', 5) : -1;
            if (slash < 0)
            {
                Debug.LogWarning("FairyGUI: not a ui:// url: " + url);
                return false;
            }
            pkgName = url.Substring(5, slash - 5);
            resName = url.Substring(slash + 1);
            return true;
        }

        private static XML FindItem(string pkgName, string resName)
        {
            if (!_byName.TryGetValue(pkgName, out UIPackage pkg))
            {
                Debug.LogWarning("FairyGUI: package not added: " + pkgName);
                return null;
            }
            if (!pkg._items.TryGetValue(resName, out XML item))
            {
                Debug.LogWarning("FairyGUI: no item " + resName + " in package " + pkgName);
                return null;
            }
            return item;
        }

        /// <summary>The extension type for url if one is set, else the element's kind.</summary>
        internal static GObject Build(XML xml, string url)
        {
            GObject obj;
            if (url != null && UIObjectFactory.extensions.TryGetValue(url, out System.Type type))
                obj = (GObject)System.Activator.CreateInstance(type);
            else
            {
                switch (xml.name)
                {
                    case "component": obj = new GComponent(); break;
                    case "button": obj = new GButton(); break;
                    case "text": obj = new GTextField(); break;
                    case "loader": obj = new GLoader(); break;
                    case "graph": obj = new GGraph(); break;
                    case "list": obj = new GList(); break;
                    case "progress": obj = new GProgressBar(); break;
                    default: obj = new GObject(); break;
                }
            }
            if (obj is GComponent com) com.ConstructFromXML(xml);
            else obj.Setup(xml);
            return obj;
        }
    }

    public class UIObjectFactory
    {
        internal static readonly Dictionary<string, System.Type> extensions = new Dictionary<string, System.Type>();

        public static void SetPackageItemExtension(string url, System.Type type)
        {
            extensions[url] = type;
        }

        internal static void Reset() { extensions.Clear(); }
    }
}
