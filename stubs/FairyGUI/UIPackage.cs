// Stand-in for FairyGUI (UI library, not served): UIPackage reading the placeholder packages Assets/Resources/UI/<Package>.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class UIPackage
    {
        private static readonly Dictionary<string, UIPackage> packages = new Dictionary<string, UIPackage>();

        internal string name;
        internal readonly Dictionary<string, PackageItem> items = new Dictionary<string, PackageItem>();

        // assetPath 如 "UI/battle"：读 Assets/Resources/UI/battle.json，包名是文件名
        public static UIPackage AddPackage(string assetPath)
        {
            // This reads a JSON file from the assets folder, whereas FairyGUI loads the package's
            // binary data through Resources.
            string file = Path.Combine(Engine.AssetsPath, "Resources", assetPath + ".json");
            if (!File.Exists(file))
            {
                Debug.LogError("UIPackage: no package " + assetPath);
                // This logs and returns null, whereas FairyGUI's AddPackage throws when the
                // package can't be loaded.
                return null;
            }
            UIPackage pkg = PackageReader.Read(Path.GetFileName(assetPath), File.ReadAllText(file));
            packages[pkg.name] = pkg;
            return pkg;
        }

        public static GObject CreateObject(string pkgName, string resName)
        {
            PackageItem item = GetItem(pkgName, resName);
            if (item == null || item.type != PackageItem.ComponentType)
            {
                Debug.LogError("UIPackage: no component " + pkgName + "/" + resName);
                return null;
            }
            return PackageReader.Create(item, resName);
        }

        // "ui://Pkg/Name"
        public static PackageItem GetItemByURL(string url)
        {
            if (url == null || !url.StartsWith("ui://"))
            {
                return null;
            }
            string path = url.Substring(5);
            int slash = path.IndexOf('/');
            if (slash < 0)
            {
                return null;
            }
            return GetItem(path.Substring(0, slash), path.Substring(slash + 1));
        }

        // 声音项给出 NAudioClip；没有资源的项（组件、图片）给 null
        public static object GetItemAsset(string pkgName, string resName)
        {
            PackageItem item = GetItem(pkgName, resName);
            if (item == null)
            {
                return null;
            }
            return item.sound;
        }

        internal static PackageItem GetItem(string pkgName, string resName)
        {
            UIPackage pkg;
            if (!packages.TryGetValue(pkgName, out pkg))
            {
                return null;
            }
            PackageItem item;
            pkg.items.TryGetValue(resName, out item);
            return item;
        }
    }

    public class PackageItem
    {
        internal const string ComponentType = "component";
        internal const string ImageType = "image";
        internal const string SoundType = "sound";

        internal UIPackage owner;
        internal string type;
        internal JsonElement description;
        internal NAudioClip sound;
    }

    public class NAudioClip
    {
    }
}
