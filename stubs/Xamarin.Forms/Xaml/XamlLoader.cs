// Stand-in for Xamarin.Forms (not served here): the runtime XAML loader behind InitializeComponent()
// (Xamarin.Forms.Xaml.XamlLoader). Reads the embedded .xaml with System.Xml and builds the element tree by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using Xamarin.Forms.StyleSheets;

namespace Xamarin.Forms.Xaml
{
    static partial class XamlLoader
    {
        internal const string XF = "http://xamarin.com/schemas/2014/forms", X = "http://schemas.microsoft.com/winfx/2009/xaml";
        static readonly XNamespace XNs = X;
        static readonly ConditionalWeakTable<object, Dictionary<string, object>> Scopes = new ConditionalWeakTable<object, Dictionary<string, object>>();
        static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();
        static readonly Dictionary<string, Type> XTypes = new Dictionary<string, Type>
        {
            ["String"] = typeof(string), ["Object"] = typeof(object), ["Boolean"] = typeof(bool), ["Char"] = typeof(char),
            ["Byte"] = typeof(byte), ["Int16"] = typeof(short), ["Int32"] = typeof(int), ["Int64"] = typeof(long),
            ["Single"] = typeof(float), ["Double"] = typeof(double), ["Decimal"] = typeof(decimal),
            ["TimeSpan"] = typeof(TimeSpan), ["DateTime"] = typeof(DateTime), ["Uri"] = typeof(Uri),
        };

        internal static BindableProperty FindBindable(Type t, string name) => Ctx.FindBP(t, name, out _);
        internal static object ConvertValue(string s, Type t) => new Ctx { Asm = t.Assembly, File = "(style sheet)" }.Convert(s, t, null, null);
        internal static Dictionary<string, object> ScopeOf(object o) => o != null && Scopes.TryGetValue(o, out var s) ? s : null;

        public static void Load(object root, Type callingType)
        {
            var asm = callingType.Assembly;
            string path = asm.GetCustomAttributes<XamlResourceIdAttribute>().FirstOrDefault(a => a.Type == callingType)?.ResourceId
                ?? callingType.FullName + ".xaml";
            string text;
            using (var s = asm.GetManifestResourceStream(path))
            {
                if (s == null)
                    throw new XamlParseException("No embedded XAML resource '" + path + "' for " + callingType.FullName, null, path);
                text = new StreamReader(s).ReadToEnd();
            }
            XDocument doc;
            try { doc = XDocument.Parse(text, LoadOptions.SetLineInfo); }
            catch (XmlException e) { throw new XamlParseException(e.Message, new Li(e.LineNumber, e.LinePosition), path, e); }
            var cx = new Ctx { Root = root, Asm = asm, File = path };
            Scopes.Remove(root);
            Scopes.Add(root, cx.Scope);
            cx.Build(root, doc.Root, null);
        }

        sealed class Li : IXmlLineInfo
        {
            readonly int l, p;
            public Li(int l, int p) { this.l = l; this.p = p; }
            public bool HasLineInfo() => true;
            public int LineNumber => l;
            public int LinePosition => p;
        }

        sealed class Member
        {
            public string Name;
            public Type Type;
            public BindableProperty BP;
            public MemberInfo Info;
            public Func<object> Get;
            public Action<object> Set;
        }

        sealed class Markup
        {
            public string Name;
            public List<object> Pos = new List<object>();
            public Dictionary<string, object> Named = new Dictionary<string, object>();
        }

        sealed partial class Ctx
        {
            public object Root;
            public Assembly Asm;
            public string File;
            public Dictionary<string, object> Scope = new Dictionary<string, object>();
            public List<object> Stack = new List<object>(); // objects being built, outermost first (their Parent is not set yet)

            XamlParseException Err(string msg, IXmlLineInfo li, Exception inner = null) => new XamlParseException(msg, li, File, inner);

            // ---------- elements ----------
            public object Create(XElement el, Type expected = null)
            {
                string local = el.Name.LocalName;
                if (el.Name.Namespace == XNs)
                {
                    if (local == "Null") return null;
                    // Only x:Null and the primitives listed in XTypes work as elements in this
                    // stub, so element forms such as x:Array or x:Static raise this error, while
                    // Xamarin.Forms accepts them.
                    if (!XTypes.TryGetValue(local, out var xt)) throw Err("Type x:" + local + " not supported", el);
                    return Convert(Text(el).Trim(), xt, null, el);
                }
                if (el.Name.NamespaceName == XF && local == "OnPlatform") return OnPlatformElement(el);
                if (el.Name.NamespaceName == XF && local == "StyleSheet") return StyleSheetElement(el);
                var t = ResolveType(el.Name.NamespaceName, local, el, (string)el.Attribute(XNs + "TypeArguments"));
                if (typeof(DataTemplate).IsAssignableFrom(t)) return Template(el);
                var text = Text(el);
                if (!el.Elements().Any() && text.Trim().Length > 0 && ContentPropertyOf(t) == null)
                    return Convert(text.Trim(), t, null, el);
                object obj;
                var consumed = new HashSet<string>();
                var args = el.Element(XNs + "Arguments");
                try
                {
                    if (args != null)
                    {
                        var vals = args.Elements().Select(a => Create(a)).ToArray();
                        var ctor = t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == vals.Length
                            && c.GetParameters().Zip(vals, (p, v) => v == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(v)).All(b => b));
                        if (ctor == null) throw Err("No constructor of " + t.FullName + " takes the x:Arguments given", el);
                        obj = ctor.Invoke(vals);
                    }
                    else if (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null)
                        obj = Activator.CreateInstance(t);
                    else
                    {
                        var attrs = el.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None).ToList();
                        var ctor = t.GetConstructors().FirstOrDefault(c => c.GetParameters().Length > 0 && c.GetParameters()
                            .All(p => attrs.Any(a => string.Equals(a.Name.LocalName, p.Name, StringComparison.OrdinalIgnoreCase))));
                        if (ctor == null) throw Err("Type " + t.FullName + " has no parameterless constructor", el);
                        obj = ctor.Invoke(ctor.GetParameters().Select(p =>
                        {
                            var a = attrs.First(x => string.Equals(x.Name.LocalName, p.Name, StringComparison.OrdinalIgnoreCase));
                            consumed.Add(a.Name.LocalName);
                            return Coerce(Value(a.Value, p.ParameterType, el, a), p.ParameterType, a);
                        }).ToArray());
                    }
                }
                catch (TargetInvocationException e) { throw Err("Creating " + t.FullName + " failed: " + e.InnerException?.Message, el, e.InnerException); }
                Build(obj, el, consumed);
                // Markup extensions get a null service provider in this stub, while Xamarin.Forms
                // passes one that offers services such as the target object and property, so an
                // extension that calls GetService on it throws here.
                if (obj is IMarkupExtension me) return me.ProvideValue(null);
                return obj;
            }

            public void Build(object obj, XElement el, HashSet<string> consumed)
            {
                Stack.Add(obj);
                try
                {
                    var name = el.Attribute(XNs + "Name");
                    if (name != null)
                    {
                        if (Scope.ContainsKey(name.Value)) throw Err("An element with the name \"" + name.Value + "\" already exists in this NameScope", name);
                        Scope[name.Value] = obj;
                        var sid = obj.GetType().GetProperty("StyleId");
                        if (sid != null && sid.CanWrite && sid.GetValue(obj) == null) sid.SetValue(obj, name.Value);
                    }
                    var kids = el.Elements().ToList();
                    foreach (var k in kids.Where(k => k.Name.LocalName.EndsWith(".Resources"))) PropertyElement(obj, k);
                    foreach (var a in el.Attributes().OrderBy(a => a.Name.LocalName == "Property" ? 0 : 1))
                        if (consumed == null || !consumed.Contains(a.Name.LocalName)) Attribute(obj, a, el);
                    var content = new List<XElement>();
                    foreach (var k in kids)
                    {
                        if (k.Name.LocalName.Contains('.')) { if (!k.Name.LocalName.EndsWith(".Resources")) PropertyElement(obj, k); }
                        else if (k.Name != XNs + "Arguments") content.Add(k);
                    }
                    var text = Text(el).Trim();
                    if (content.Count > 0) Content(obj, content, el);
                    else if (text.Length > 0)
                    {
                        var cp = ContentPropertyOf(obj.GetType());
                        if (cp == null) throw Err("Can not set the content of " + el.Name.LocalName + " as it doesn't have a ContentPropertyAttribute", el);
                        SetMember(obj, Find(obj, null, cp, el), text, el);
                    }
                }
                finally
                {
                    Stack.RemoveAt(Stack.Count - 1);
                }
            }

            static string Text(XElement el) => string.Concat(el.Nodes().OfType<XText>().Select(t => t.Value));

            void Content(object obj, List<XElement> kids, XElement el)
            {
                if (obj is ResourceDictionary rd)
                {
                    foreach (var k in kids) AddResource(rd, (string)k.Attribute(XNs + "Key"), Create(k), k);
                    return;
                }
                var cp = ContentPropertyOf(obj.GetType());
                if (cp != null) { Assign(obj, Find(obj, null, cp, el), kids, el); return; }
                if (obj is IList || AddMethod(obj) != null) { foreach (var k in kids) Add(obj, Create(k), k); return; }
                throw Err("Can not set the content of " + el.Name.LocalName + " as it doesn't have a ContentPropertyAttribute", el);
            }

            void PropertyElement(object obj, XElement pe)
            {
                string local = pe.Name.LocalName;
                int dot = local.LastIndexOf('.');
                var owner = ResolveType(pe.Name.NamespaceName, local.Substring(0, dot), pe, null);
                var m = Find(obj, owner, local.Substring(dot + 1), pe);
                var kids = pe.Elements().ToList();
                if (kids.Count == 0)
                {
                    var text = Text(pe).Trim();
                    if (text.Length > 0) SetMember(obj, m, text, pe);
                    return;
                }
                Assign(obj, m, kids, pe);
            }

            // one value assignable to the property -> set it; otherwise add each to the collection the property holds
            void Assign(object obj, Member m, List<XElement> kids, IXmlLineInfo li)
            {
                if (kids.Count == 1 && kids[0].Attribute(XNs + "Key") == null)
                {
                    var v = Create(kids[0]);
                    bool fits = v == null || v is string || v is BindingBase || m.Type.IsInstanceOfType(v);
                    var cur = fits && m.Set != null ? null : m.Get?.Invoke();
                    if (IsCollection(cur)) Add(cur, v, kids[0]);
                    else SetMember(obj, m, v, kids[0]);
                    return;
                }
                var coll = m.Get?.Invoke();
                if (coll == null && m.Set != null && !m.Type.IsAbstract && !m.Type.IsInterface && m.Type.GetConstructor(Type.EmptyTypes) != null)
                    m.Set(coll = Activator.CreateInstance(m.Type));
                if (!IsCollection(coll)) throw Err("Property \"" + m.Name + "\" takes one value, not " + kids.Count, li);
                foreach (var k in kids)
                {
                    var v = Create(k);
                    if (coll is ResourceDictionary rd) AddResource(rd, (string)k.Attribute(XNs + "Key"), v, k);
                    else Add(coll, v, k);
                }
            }

            static bool IsCollection(object c) => c != null && !(c is string) && (c is IList || c is IDictionary || c is ResourceDictionary || AddMethod(c) != null);

            static MethodInfo AddMethod(object c) => c.GetType().GetMethods().FirstOrDefault(mi => mi.Name == "Add" && mi.GetParameters().Length == 1 && !mi.IsStatic);

            void Add(object coll, object v, XElement k)
            {
                if (coll is ResourceDictionary rd) { AddResource(rd, (string)k.Attribute(XNs + "Key"), v, k); return; }
                try
                {
                    if (coll is IDictionary d)
                    {
                        var key = (string)k.Attribute(XNs + "Key") ?? throw Err("Items of a dictionary need an x:Key", k);
                        d.Add(key, v);
                        return;
                    }
                    var add = coll.GetType().GetMethods().FirstOrDefault(mi => mi.Name == "Add" && mi.GetParameters().Length == 1 && !mi.IsStatic
                        && (v == null || mi.GetParameters()[0].ParameterType.IsInstanceOfType(v)));
                    if (add != null) add.Invoke(coll, new[] { v });
                    else if (coll is IList l) l.Add(v);
                    else throw Err("Cannot add a " + v?.GetType().Name + " to " + coll.GetType().Name, k);
                }
                catch (TargetInvocationException e) { throw Err(e.InnerException?.Message, k, e.InnerException); }
                catch (ArgumentException e) { throw Err(e.Message, k, e); }
            }

            void AddResource(ResourceDictionary rd, string key, object v, IXmlLineInfo li)
            {
                if (key != null)
                {
                    try { rd.Add(key, v); }
                    catch (ArgumentException e) { throw Err("A resource with the key '" + key + "' is already present in the ResourceDictionary", li, e); }
                    return;
                }
                // keyless: Add(Style) (implicit), Add(ResourceDictionary) (merged), Add(IStyle) (style sheet)
                var add = v == null ? null : rd.GetType().GetMethods().Where(mi => mi.Name == "Add" && mi.GetParameters().Length == 1
                    && mi.GetParameters()[0].ParameterType != typeof(object) && mi.GetParameters()[0].ParameterType.IsInstanceOfType(v))
                    .OrderByDescending(mi => mi.GetParameters()[0].ParameterType.IsInterface ? 0 : Depth(mi.GetParameters()[0].ParameterType)).FirstOrDefault();
                if (add != null) { add.Invoke(rd, new[] { v }); return; }
                if (v?.GetType().FullName == "Xamarin.Forms.Style") // implicit style: keyed by its TargetType, as Xamarin.Forms does
                {
                    AddResource(rd, ((Type)v.GetType().GetProperty("TargetType").GetValue(v)).FullName, v, li);
                    return;
                }
                throw Err("Resources in a ResourceDictionary require an x:Key attribute", li);
            }

            DataTemplate Template(XElement el)
            {
                var kids = el.Elements().Where(k => !k.Name.LocalName.Contains('.')).ToList();
                if (kids.Count != 1) throw Err("A DataTemplate needs exactly one element", el);
                foreach (var a in el.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != XNs))
                    throw Err("Cannot assign property \"" + a.Name.LocalName + "\" on DataTemplate", a);
                var outer = Stack.ToList();
                var content = kids[0];
                return new DataTemplate(() =>
                {
                    var c = new Ctx { Root = Root, Asm = Asm, File = File, Stack = new List<object>(outer) };
                    var o = c.Create(content);
                    if (o != null && !Scopes.TryGetValue(o, out _)) Scopes.Add(o, c.Scope); // content with its own XAML keeps its scope
                    return o;
                });
            }

            object OnPlatformElement(XElement el)
            {
                var ta = (string)el.Attribute(XNs + "TypeArguments") ?? throw Err("OnPlatform needs x:TypeArguments", el);
                var t = TypeName(ta, el);
                string plat = Platform();
                object pick = null, def = null;
                bool found = false;
                foreach (var a in el.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace == XNamespace.None))
                {
                    if (a.Name.LocalName == plat) { pick = a; found = true; }
                    else if (a.Name.LocalName == "Default") def = a;
                    else if (!new[] { "iOS", "Android", "UWP", "macOS", "GTK", "Tizen", "WPF", "WinPhone", "Windows" }.Contains(a.Name.LocalName))
                        throw Err("Cannot assign property \"" + a.Name.LocalName + "\" on OnPlatform", a);
                }
                foreach (var on in el.Elements())
                {
                    if (on.Name.LocalName != "On") throw Err("OnPlatform only holds <On> elements", on);
                    var platforms = ((string)on.Attribute("Platform") ?? throw Err("On needs Platform", on)).Split(',').Select(p => p.Trim());
                    if (!platforms.Contains(plat) || found) continue;
                    found = true;
                    var va = on.Attribute("Value");
                    var ve = on.Elements().FirstOrDefault();
                    pick = va != null ? (object)va : ve != null ? Create(ve, t) : Text(on).Trim();
                }
                if (!found) pick = def;
                if (pick is XAttribute pa) return Coerce(Value(pa.Value, t, el, pa), t, pa);
                return pick == null ? (t.IsValueType ? Activator.CreateInstance(t) : null) : Coerce(pick, t, el);
            }

            object StyleSheetElement(XElement el)
            {
                string css = "";
                foreach (var a in el.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != XNs))
                {
                    if (a.Name.LocalName == "Source") css += ReadCss(a.Value, a);
                    else if (a.Name.LocalName == "Style") css += (string)Value(a.Value, typeof(string), el, a);
                    else throw Err("Cannot assign property \"" + a.Name.LocalName + "\" on StyleSheet", a);
                }
                var args = el.Element(XNs + "Arguments");
                if (args != null) css += string.Concat(args.Elements().Select(k => Create(k) as string));
                foreach (var k in el.Elements().Where(k => k.Name != XNs + "Arguments")) throw Err("StyleSheet takes CSS text only", k);
                return StyleSheet.FromString(css + Text(el));
            }

            string ReadCss(string src, IXmlLineInfo li)
            {
                string path = src.StartsWith("/") ? src.Substring(1) : CombinePath(Path.GetDirectoryName(File)?.Replace('\\', '/') ?? "", src);
                using (var s = Asm.GetManifestResourceStream(path))
                {
                    if (s == null) throw Err("StyleSheet resource '" + src + "' not found in " + Asm.GetName().Name + " (embed it as " + path + ")", li);
                    return new StreamReader(s).ReadToEnd();
                }
            }

            static string CombinePath(string dir, string rel)
            {
                var parts = new List<string>(dir.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
                foreach (var p in rel.Split('/'))
                    if (p == "..") { if (parts.Count > 0) parts.RemoveAt(parts.Count - 1); }
                    else if (p != "." && p.Length > 0) parts.Add(p);
                return string.Join("/", parts);
            }

            static string Platform()
            {
                // Like Xamarin.Forms, OnPlatform picks its value by Device.RuntimePlatform, but
                // this stub falls back to "Android" when that property can't be found or yields
                // null.
                var p = typeof(Element).Assembly.GetType("Xamarin.Forms.Device")?.GetProperty("RuntimePlatform", BindingFlags.Public | BindingFlags.Static);
                return p?.GetValue(null) as string ?? "Android";
            }

            internal static ResourceDictionary ResourcesOf(object o)
            {
                if (o is ResourceDictionary rd) return rd;
                var p = o?.GetType().GetProperty("Resources", BindingFlags.Public | BindingFlags.Instance);
                return p != null && typeof(ResourceDictionary).IsAssignableFrom(p.PropertyType) && p.CanRead ? (ResourceDictionary)p.GetValue(o) : null;
            }

            static bool TryGetResource(ResourceDictionary rd, string key, out object v)
            {
                if (rd.TryGetValue(key, out v)) return true;
                if (rd.GetType().GetProperty("MergedDictionaries")?.GetValue(rd) is IEnumerable merged)
                    foreach (var md in merged.OfType<ResourceDictionary>())
                        if (TryGetResource(md, key, out v)) return true;
                return false;
            }

            object FindResource(string key, IXmlLineInfo li)
            {
                for (int i = Stack.Count - 1; i >= 0; i--)
                {
                    var rd = ResourcesOf(Stack[i]);
                    if (rd != null && TryGetResource(rd, key, out var v)) return v;
                }
                var app = Application.Current;
                if (app?.Resources != null && TryGetResource(app.Resources, key, out var av)) return av;
                throw Err("StaticResource not found for key " + key, li);
            }
        }
    }
}
