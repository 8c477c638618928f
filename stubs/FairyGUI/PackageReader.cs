// Stand-in for FairyGUI (UI library, not served): builds GObject trees from the placeholder package JSON (FairyGUI.Utils).
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace FairyGUI.Utils
{
    // 包文件：{"components":{"Name":{...}}, "images":["icon1"], "sounds":["btn1"]}
    // 组件/子物体：type, src ("Name" 或 "Pkg/Name"), children, controllers [{name,pages,selected}],
    // transitions [{name,duration}], group, 以及可选的 visible, text, icon, x, y, width, height,
    // 进度条的 value/max，逐帧动画的 duration
    internal static class PackageReader
    {
        internal static UIPackage Read(string pkgName, string json)
        {
            UIPackage pkg = new UIPackage();
            pkg.name = pkgName;
            JsonElement root;
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                root = doc.RootElement.Clone();
            }
            JsonElement list;
            if (root.TryGetProperty("components", out list))
            {
                foreach (JsonProperty p in list.EnumerateObject())
                {
                    PackageItem item = NewItem(pkg, p.Name, PackageItem.ComponentType);
                    item.description = p.Value;
                }
            }
            if (root.TryGetProperty("images", out list))
            {
                foreach (JsonElement e in list.EnumerateArray())
                {
                    NewItem(pkg, e.GetString(), PackageItem.ImageType);
                }
            }
            if (root.TryGetProperty("sounds", out list))
            {
                foreach (JsonElement e in list.EnumerateArray())
                {
                    PackageItem item = NewItem(pkg, e.GetString(), PackageItem.SoundType);
                    item.sound = new NAudioClip();
                }
            }
            return pkg;
        }

        private static PackageItem NewItem(UIPackage pkg, string name, string type)
        {
            PackageItem item = new PackageItem();
            item.owner = pkg;
            item.type = type;
            pkg.items[name] = item;
            return item;
        }

        internal static GObject Create(PackageItem item, string name)
        {
            return Build(item.owner, item.description, name);
        }

        private static GObject Build(UIPackage pkg, JsonElement desc, string defaultName)
        {
            PackageItem src = null;
            string srcName = Str(desc, "src");
            if (srcName != null)
            {
                int slash = srcName.IndexOf('/');
                src = slash < 0 ? UIPackage.GetItem(pkg.name, srcName) : UIPackage.GetItem(srcName.Substring(0, slash), srcName.Substring(slash + 1));
                if (src == null || src.type != PackageItem.ComponentType)
                {
                    Debug.LogError("UIPackage: " + pkg.name + " has no component " + srcName);
                    src = null;
                }
            }

            // 子物体写 component（或不写）而引用的组件写了类型时，用组件的类型（按钮、进度条）
            string type = Str(desc, "type");
            if (src != null && (type == null || type == "component") && Str(src.description, "type") != null)
            {
                type = Str(src.description, "type");
            }

            GObject obj = New(type == null ? "component" : type);
            string name = Str(desc, "name");
            obj.name = name != null ? name : (defaultName != null ? defaultName : string.Empty);

            GComponent com = obj as GComponent;
            if (com != null)
            {
                if (src != null)
                {
                    Fill(com, src.owner, src.description);
                }
                Fill(com, pkg, desc);
            }
            if (src != null)
            {
                Apply(obj, src.description);
            }
            Apply(obj, desc);
            return obj;
        }

        private static GObject New(string type)
        {
            switch (type)
            {
                case "component":
                // A list becomes a plain GComponent here, without the item handling and layout of
                // FairyGUI's GList.
                case "list":
                    return new GComponent();
                case "button":
                    return new GButton();
                case "text":
                case "textinput":
                    return new GTextField();
                case "richtext":
                    return new GRichTextField();
                case "progress":
                    return new GProgressBar();
                case "graph":
                    return new GGraph();
                case "group":
                    return new GGroup();
                case "movieclip":
                    return new GMovieClip();
                // Images and loaders become plain GObjects with no picture, unlike FairyGUI's
                // GImage and GLoader, which show their texture.
                case "image":
                case "loader":
                    return new GObject();
                default:
                    Debug.LogError("UIPackage: unknown object type " + type);
                    return new GComponent();
            }
        }

        private static void Fill(GComponent com, UIPackage pkg, JsonElement desc)
        {
            JsonElement list;
            if (desc.TryGetProperty("controllers", out list))
            {
                foreach (JsonElement c in list.EnumerateArray())
                {
                    com.controllers.Add(new Controller(Str(c, "name"), (int)Num(c, "pages", 1), (int)Num(c, "selected", 0)));
                }
            }
            if (desc.TryGetProperty("transitions", out list))
            {
                foreach (JsonElement t in list.EnumerateArray())
                {
                    com.transitions.Add(new Transition(Str(t, "name"), (float)Num(t, "duration", 0)));
                }
            }
            if (desc.TryGetProperty("children", out list))
            {
                List<KeyValuePair<GObject, string>> grouped = new List<KeyValuePair<GObject, string>>();
                foreach (JsonElement c in list.EnumerateArray())
                {
                    GObject child = Build(pkg, c, null);
                    com.AddChild(child);
                    string group = Str(c, "group");
                    if (group != null)
                    {
                        grouped.Add(new KeyValuePair<GObject, string>(child, group));
                    }
                }
                for (int i = 0; i < grouped.Count; i++)
                {
                    GGroup g = com.GetChild(grouped[i].Value) as GGroup;
                    if (g == null)
                    {
                        Debug.LogError("UIPackage: " + pkg.name + " has no group " + grouped[i].Value);
                    }
                    grouped[i].Key.group = g;
                }
            }
        }

        private static void Apply(GObject obj, JsonElement desc)
        {
            JsonElement v;
            if (desc.TryGetProperty("visible", out v))
            {
                obj.visible = v.GetBoolean();
            }
            if (desc.TryGetProperty("text", out v))
            {
                obj.text = v.GetString();
            }
            if (desc.TryGetProperty("icon", out v))
            {
                obj.icon = v.GetString();
            }
            obj.SetPosition((float)Num(desc, "x", obj.x), (float)Num(desc, "y", obj.y), 0);
            obj.SetSize((float)Num(desc, "width", obj.width), (float)Num(desc, "height", obj.height));
            GProgressBar bar = obj as GProgressBar;
            if (bar != null)
            {
                bar.max = Num(desc, "max", bar.max);
                bar.value = Num(desc, "value", bar.value);
            }
            GMovieClip clip = obj as GMovieClip;
            if (clip != null)
            {
                clip.duration = (float)Num(desc, "duration", clip.duration);
            }
        }

        private static string Str(JsonElement e, string key)
        {
            JsonElement v;
            return e.TryGetProperty(key, out v) ? v.GetString() : null;
        }

        private static double Num(JsonElement e, string key, double defaultValue)
        {
            JsonElement v;
            return e.TryGetProperty(key, out v) ? v.GetDouble() : defaultValue;
        }
    }
}
