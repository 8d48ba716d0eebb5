// Stand-in for Xamarin.Forms (not served here): Xamarin.Forms.StyleSheets.StyleSheet — a small CSS parser
// (type, ^base-type, .class, #id selectors with descendant and '>' combinators). It is an IStyle kept in
// ResourceDictionary.StyleSheets; the style resolver calls Apply(element) for each element in its scope.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.StyleSheets
{
    public sealed class StyleSheet : IStyle
    {
        sealed class Simple
        {
            public string Type, Id;
            public bool Base, Invalid;
            public List<string> Classes = new List<string>();
        }

        sealed class Rule
        {
            public List<Simple> Parts = new List<Simple>();
            public List<bool> Child = new List<bool>(); // Child[i]: Parts[i] is a direct child of Parts[i-1]
            public int Specificity;
            public List<KeyValuePair<string, string>> Decls;
        }

        /// <summary>
        /// The table has no font-family entry, so a font-family declaration is dropped by ApplyDecl
        /// here, whereas Xamarin.Forms maps font-family to the FontFamily property.
        /// </summary>
        static readonly Dictionary<string, string[]> Props = new Dictionary<string, string[]>
        {
            ["color"] = new[] { "TextColor", "Color" },
            ["background-color"] = new[] { "BackgroundColor" },
            ["font-size"] = new[] { "FontSize" },
            ["font-style"] = new[] { "FontAttributes" },
            ["font-weight"] = new[] { "FontAttributes" },
            ["margin"] = new[] { "Margin" },
            ["padding"] = new[] { "Padding" },
            ["height"] = new[] { "HeightRequest" },
            ["width"] = new[] { "WidthRequest" },
            ["min-height"] = new[] { "MinimumHeightRequest" },
            ["min-width"] = new[] { "MinimumWidthRequest" },
            ["opacity"] = new[] { "Opacity" },
            ["visibility"] = new[] { "IsVisible" },
            ["vertical-align"] = new[] { "VerticalTextAlignment" },
            ["text-align"] = new[] { "HorizontalTextAlignment" },
            ["border-color"] = new[] { "BorderColor" },
            ["border-width"] = new[] { "BorderWidth" },
            ["border-radius"] = new[] { "CornerRadius" },
            ["placeholder-color"] = new[] { "PlaceholderColor" },
        };

        readonly List<Rule> rules = new List<Rule>();

        StyleSheet() { }

        public static StyleSheet FromString(string css)
        {
            var sheet = new StyleSheet();
            css = Regex.Replace(css ?? "", @"/\*.*?\*/", "", RegexOptions.Singleline);
            int order = 0;
            foreach (Match m in Regex.Matches(css, @"([^{}]*)\{([^{}]*)\}"))
            {
                var decls = m.Groups[2].Value.Split(';').Select(d => d.Split(new[] { ':' }, 2)).Where(d => d.Length == 2)
                    .Select(d => new KeyValuePair<string, string>(d[0].Trim().ToLowerInvariant(), d[1].Trim())).ToList();
                foreach (var sel in m.Groups[1].Value.Split(','))
                {
                    var r = ParseSelector(sel.Trim());
                    if (r == null) continue;
                    r.Decls = decls;
                    r.Specificity = r.Parts.Sum(p => (p.Id != null ? 10000 : 0) + p.Classes.Count * 100 + (p.Type != null ? 1 : 0)) * 1000 + order++;
                    sheet.rules.Add(r);
                }
            }
            sheet.rules.Sort((a, b) => a.Specificity.CompareTo(b.Specificity));
            return sheet;
        }

        public static StyleSheet FromReader(TextReader reader) => FromString(reader.ReadToEnd());

        public static StyleSheet FromResource(string resourcePath, Assembly assembly)
        {
            using (var s = assembly.GetManifestResourceStream(resourcePath.TrimStart('/')))
                return FromReader(new StreamReader(s ?? throw new FileNotFoundException(resourcePath)));
        }

        static Rule ParseSelector(string sel)
        {
            if (sel.Length == 0) return null;
            var r = new Rule();
            bool child = false;
            foreach (var tok in sel.Replace(">", " > ").Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (tok == ">") { child = true; continue; }
                var s = new Simple();
                // A '+' or '~' token fails this pattern and marks its part invalid, so the whole
                // rule never matches in this stub, whereas Xamarin.Forms reads '+' and '~' as
                // adjacent and general sibling combinators.
                var m = Regex.Match(tok, @"^(\^)?([A-Za-z_][\w-]*|\*)?((?:[.#][A-Za-z_][\w-]*)*)$");
                if (!m.Success) s.Invalid = true;
                else
                {
                    s.Base = m.Groups[1].Success;
                    if (m.Groups[2].Success && m.Groups[2].Value != "*") s.Type = m.Groups[2].Value;
                    foreach (Match q in Regex.Matches(m.Groups[3].Value, @"([.#])([\w-]+)"))
                        if (q.Groups[1].Value == ".") s.Classes.Add(q.Groups[2].Value);
                        else s.Id = q.Groups[2].Value;
                }
                r.Parts.Add(s);
                r.Child.Add(child);
                child = false;
            }
            return r.Parts.Count > 0 ? r : null;
        }

        static bool Matches(Simple s, object o)
        {
            if (s.Invalid) return false;
            if (s.Type != null)
            {
                bool ok = false;
                for (var t = o.GetType(); t != null && !ok; t = s.Base ? t.BaseType : null)
                    ok = string.Equals(t.Name, s.Type, StringComparison.OrdinalIgnoreCase);
                if (!ok) return false;
            }
            if (s.Id != null && o.GetType().GetProperty("StyleId")?.GetValue(o) as string != s.Id) return false;
            if (s.Classes.Count > 0)
            {
                var cls = o.GetType().GetProperty("StyleClass")?.GetValue(o) as IEnumerable<string>;
                if (cls == null || !s.Classes.All(c => cls.Contains(c))) return false;
            }
            return true;
        }

        static bool Matches(Rule r, int i, Element n)
        {
            if (n == null || !Matches(r.Parts[i], n)) return false;
            if (i == 0) return true;
            if (r.Child[i]) return Matches(r, i - 1, n.Parent);
            for (var p = n.Parent; p != null; p = p.Parent)
                if (Matches(r, i - 1, p)) return true;
            return false;
        }

        Type IStyle.TargetType => null;

        public void Apply(BindableObject bindable)
        {
            if (!(bindable is Element e)) return;
            foreach (var r in rules)
                if (Matches(r, r.Parts.Count - 1, e))
                    foreach (var d in r.Decls)
                        ApplyDecl(e, d.Key, d.Value);
        }

        public void UnApply(BindableObject bindable) { }

        static void ApplyDecl(BindableObject bo, string prop, string value)
        {
            if (!Props.TryGetValue(prop, out var names)) return; // unknown CSS properties are ignored, as in Xamarin.Forms
            foreach (var name in names)
            {
                var bp = XamlLoader.FindBindable(bo.GetType(), name);
                if (bp == null) continue;
                bo.SetValueFromStyle(bp, CssValue(value, bp.ReturnType, prop)); // local and bound values win
                return;
            }
        }

        static object CssValue(string v, Type t, string prop)
        {
            v = v.Trim();
            if (v.EndsWith("px")) v = v.Substring(0, v.Length - 2);
            if (t.IsEnum && t.Name == "TextAlignment")
                v = v == "left" || v == "top" ? "Start" : v == "right" || v == "bottom" ? "End" : v == "middle" ? "Center" : v;
            if (t.IsEnum && t.Name == "FontAttributes") v = v == "bold" ? "Bold" : v == "italic" ? "Italic" : "None";
            if (t == typeof(bool) && prop == "visibility") return v != "hidden" && v != "collapse";
            if (t.Name == "Thickness" && !v.Contains(',') && v.Contains(' '))
            {
                var n = v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // CSS order: top right bottom left / vertical horizontal / top horizontal bottom
                v = n.Length == 2 ? n[1] + "," + n[0] : n.Length == 3 ? n[1] + "," + n[0] + "," + n[1] + "," + n[2] : n.Length == 4 ? n[3] + "," + n[0] + "," + n[1] + "," + n[2] : v;
            }
            return XamlLoader.ConvertValue(v, t);
        }
    }
}
