// Stand-in for Xamarin.Forms (not served here): XAML attributes, members, markup extensions and type converters
// of the runtime XAML loader (Xamarin.Forms.Xaml.ApplyPropertiesVisitor / MarkupExtensions / *TypeConverter).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    static partial class XamlLoader
    {
        static readonly string[] XDirectives = { "Name", "Key", "Class", "TypeArguments", "FieldModifier", "ClassModifier" };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        sealed partial class Ctx
        {
            // ---------- attributes ----------
            void Attribute(object obj, XAttribute a, XElement el)
            {
                if (a.IsNamespaceDeclaration) return;
                string local = a.Name.LocalName;
                if (a.Name.Namespace == XNs)
                {
                    // Any x: attribute outside the list above throws here, so x:DataType, which
                    // Xamarin.Forms accepts on elements, fails to load in this stub.
                    if (!XDirectives.Contains(local)) throw Err("x:" + local + " is not supported", a);
                    return;
                }
                try
                {
                    int dot = local.LastIndexOf('.');
                    Type owner = null;
                    if (dot > 0)
                    {
                        var ns = a.Name.Namespace == XNamespace.None ? el.GetDefaultNamespace() : a.Name.Namespace;
                        owner = ResolveType(ns.NamespaceName, local.Substring(0, dot), el, null);
                        local = local.Substring(dot + 1);
                    }
                    else if (a.Name.Namespace != XNamespace.None) throw Err("Cannot assign property \"" + a.Name + "\"", a);
                    if (owner == null)
                    {
                        var ev = obj.GetType().GetEvent(local, BindingFlags.Public | BindingFlags.Instance);
                        if (ev != null) { Event(obj, ev, a); return; }
                    }
                    if (obj.GetType().FullName == "Xamarin.Forms.Setter" && owner == null && (local == "Property" || local == "Value"))
                    {
                        SetterAttribute(obj, local, a, el);
                        return;
                    }
                    var m = Find(obj, owner, local, a);
                    SetMember(obj, m, Value(a.Value, m.Type, el, a, m.Info), a);
                }
                catch (XamlParseException) { throw; }
                catch (Exception e) { throw Err(e.Message, a, e); }
            }

            void Event(object obj, EventInfo ev, XAttribute a)
            {
                var ps = ev.EventHandlerType.GetMethod("Invoke").GetParameters();
                MethodInfo mi = null;
                for (var t = Root.GetType(); t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == a.Value && x.GetParameters().Length == ps.Length);
                if (mi == null) throw Err("No method " + a.Value + " with correct signature found on type " + Root.GetType().FullName, a);
                ev.AddEventHandler(obj, mi.IsStatic ? Delegate.CreateDelegate(ev.EventHandlerType, mi) : Delegate.CreateDelegate(ev.EventHandlerType, Root, mi));
            }

            void SetterAttribute(object setter, string local, XAttribute a, XElement el)
            {
                var pp = setter.GetType().GetProperty("Property");
                if (local == "Property")
                {
                    var style = Stack.LastOrDefault(o => o.GetType().GetProperty("TargetType")?.GetValue(o) is Type && o != setter);
                    var target = style?.GetType().GetProperty("TargetType").GetValue(style) as Type ?? throw Err("Setter outside a Style with TargetType", a);
                    string name = a.Value;
                    int dot = name.LastIndexOf('.');
                    if (dot > 0) { target = TypeName(name.Substring(0, dot), el); name = name.Substring(dot + 1); }
                    var bp = FindBP(target, name, out _) ?? throw Err("No property, bindable property, or event found for '" + a.Value + "' on " + target.Name, a);
                    pp.SetValue(setter, bp);
                    return;
                }
                var prop = pp.GetValue(setter) as BindableProperty ?? throw Err("Setter.Value before Setter.Property", a);
                FieldInfo pf;
                lock (BPFields) BPFields.TryGetValue(prop, out pf);
                var sv = Value(a.Value, prop.ReturnType, el, a);
                setter.GetType().GetProperty("Value").SetValue(setter, sv is string ss ? Convert(ss, prop.ReturnType, pf, a) : Coerce(sv, prop.ReturnType, a));
            }

            // ---------- members ----------
            static PropertyInfo FindProp(Type t, string name) =>
                t.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name && p.GetIndexParameters().Length == 0)
                    .OrderByDescending(p => Depth(p.DeclaringType)).FirstOrDefault();

            internal static int Depth(Type t) { int d = 0; for (; t != null; t = t.BaseType) d++; return d; }

            static readonly Dictionary<BindableProperty, FieldInfo> BPFields = new Dictionary<BindableProperty, FieldInfo>();

            internal static BindableProperty FindBP(Type t, string name, out FieldInfo field)
            {
                for (field = null; t != null; t = t.BaseType)
                {
                    field = t.GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
                    if (field != null && typeof(BindableProperty).IsAssignableFrom(field.FieldType))
                    {
                        var bp = (BindableProperty)field.GetValue(null);
                        lock (BPFields) if (bp != null) BPFields[bp] = field;
                        return bp;
                    }
                }
                field = null;
                return null;
            }

            Member Find(object obj, Type owner, string name, IXmlLineInfo li)
            {
                var t = obj.GetType();
                if (owner == null || owner.IsAssignableFrom(t))
                {
                    var p = FindProp(t, name);
                    var bp = FindBP(t, name, out var f);
                    if (p != null)
                        return new Member
                        {
                            Name = name, Type = p.PropertyType, BP = bp, Info = p,
                            Get = p.GetMethod != null && p.GetMethod.IsPublic ? () => p.GetValue(obj) : (Func<object>)null,
                            Set = p.SetMethod != null && p.SetMethod.IsPublic ? v => p.SetValue(obj, v) : (Action<object>)null,
                        };
                    if (bp != null && obj is BindableObject bo)
                        return new Member { Name = name, Type = bp.ReturnType, BP = bp, Info = f, Get = () => bo.GetValue(bp), Set = v => bo.SetValue(bp, v) };
                    // <ContentPage.TitleView> (not in Xamarin.Forms' ContentPage) is read as NavigationPage.TitleView
                    if (name == "TitleView" && obj is Page) owner = typeof(NavigationPage);
                    else throw Err("Cannot assign property \"" + name + "\": Property does not exist on " + t.FullName, li);
                }
                var set = owner.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == "Set" + name && x.GetParameters().Length == 2 && x.GetParameters()[0].ParameterType.IsInstanceOfType(obj));
                var get = owner.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == "Get" + name && x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(obj));
                var abp = FindBP(owner, name, out var af);
                if (set == null && abp == null) throw Err("Cannot assign attached property \"" + owner.Name + "." + name + "\": no " + name + "Property or Set" + name + " on " + owner.FullName, li);
                var bobj = obj as BindableObject;
                return new Member
                {
                    Name = owner.Name + "." + name, Type = set?.GetParameters()[1].ParameterType ?? abp.ReturnType, BP = abp, Info = (MemberInfo)af ?? set,
                    Get = get != null ? () => get.Invoke(null, new[] { obj }) : abp != null && bobj != null ? () => bobj.GetValue(abp) : (Func<object>)null,
                    Set = set != null ? v => set.Invoke(null, new[] { obj, v }) : (Action<object>)(v => bobj.SetValue(abp, v)),
                };
            }

            void SetMember(object obj, Member m, object value, IXmlLineInfo li)
            {
                try
                {
                    if (value is BindingBase b && !typeof(BindingBase).IsAssignableFrom(m.Type))
                    {
                        if (m.BP == null || !(obj is BindableObject bo)) throw Err("Cannot assign a binding to \"" + m.Name + "\": it is not a bindable property", li);
                        bo.SetBinding(m.BP, b);
                    }
                    else
                    {
                        var v = value is string s ? Convert(s, m.Type, m.Info, li) : Coerce(value, m.Type, li);
                        if (m.Set != null) m.Set(v);
                        else if (m.Get?.Invoke() is IList list && v is IEnumerable items)
                        {
                            list.Clear();
                            foreach (var i in items) list.Add(i);
                        }
                        else throw Err("Property \"" + m.Name + "\" is read-only", li);
                    }
                }
                catch (TargetInvocationException e) { throw Err("Setting \"" + m.Name + "\" failed: " + e.InnerException?.Message, li, e.InnerException); }
            }

            internal static string ContentPropertyOf(Type t)
            {
                var a = t.GetCustomAttributes(true).FirstOrDefault(x => x.GetType().Name == "ContentPropertyAttribute");
                return a?.GetType().GetProperty("Name")?.GetValue(a) as string;
            }

            // ---------- markup extensions ----------
            object Value(string raw, Type target, XElement el, IXmlLineInfo li, MemberInfo info = null)
            {
                if (raw.StartsWith("{}")) return raw.Substring(2);
                if (!raw.StartsWith("{")) return raw;
                int i = 0;
                var mk = ParseMarkup(raw, ref i, li);
                if (raw.Substring(i).Trim().Length > 0) throw Err("Unexpected text after markup extension: " + raw, li);
                return Eval(mk, target, el, li);
            }

            Markup ParseMarkup(string s, ref int i, IXmlLineInfo li)
            {
                var m = new Markup();
                for (i++; i < s.Length && char.IsWhiteSpace(s[i]); i++) { }
                int start = i;
                while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != ',' && s[i] != '}') i++;
                m.Name = s.Substring(start, i - start);
                while (true)
                {
                    while (i < s.Length && (char.IsWhiteSpace(s[i]) || s[i] == ',')) i++;
                    if (i >= s.Length) throw Err("Markup extension not closed: " + s, li);
                    if (s[i] == '}') { i++; return m; }
                    object piece = Piece(s, ref i, true, li);
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    if (i < s.Length && s[i] == '=' && piece is string key)
                    {
                        i++;
                        while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                        m.Named[key.Trim()] = Piece(s, ref i, false, li);
                    }
                    else m.Pos.Add(piece);
                }
            }

            object Piece(string s, ref int i, bool stopAtEq, IXmlLineInfo li)
            {
                if (s[i] == '{') return ParseMarkup(s, ref i, li);
                var sb = new System.Text.StringBuilder();
                if (s[i] == '\'' || s[i] == '"')
                {
                    char q = s[i++];
                    for (; i < s.Length && s[i] != q; i++)
                        sb.Append(s[i] == '\\' && i + 1 < s.Length ? s[++i] : s[i]);
                    if (i >= s.Length) throw Err("Unterminated quote in " + s, li);
                    i++;
                    return sb.ToString();
                }
                for (int depth = 0; i < s.Length; i++)
                {
                    char c = s[i];
                    if (c == '\\' && i + 1 < s.Length) { sb.Append(s[++i]); continue; }
                    if (depth == 0 && (c == ',' || c == '}' || (stopAtEq && c == '='))) break;
                    if (c == '{') depth++;
                    if (c == '}') depth--;
                    sb.Append(c);
                }
                return sb.ToString().Trim();
            }

            object Eval(Markup m, Type target, XElement el, IXmlLineInfo li)
            {
                int c = m.Name.IndexOf(':');
                string ns = (c < 0 ? el.GetDefaultNamespace() : el.GetNamespaceOfPrefix(m.Name.Substring(0, c)))?.NamespaceName
                    ?? throw Err("Undeclared prefix in {" + m.Name + "}", li);
                string name = m.Name.Substring(c + 1);
                object Arg(string key, int pos, bool required = false)
                {
                    if (m.Named.TryGetValue(key, out var v) || m.Pos.Count > pos && pos >= 0 && (v = m.Pos[pos]) != null)
                        return v is Markup nested ? Eval(nested, null, el, li) : v;
                    if (required) throw Err("{" + m.Name + "} needs " + key, li);
                    return null;
                }
                void Only(params string[] keys)
                {
                    foreach (var k in m.Named.Keys) if (!keys.Contains(k)) throw Err("{" + m.Name + "} has no property " + k, li);
                }
                if (ns == X)
                    switch (name)
                    {
                        case "Null": return null;
                        case "Type": Only("TypeName"); return TypeName((string)Arg("TypeName", 0, true), el);
                        case "Reference":
                            Only("Name");
                            var rn = (string)Arg("Name", 0, true);
                            return Scope.TryGetValue(rn, out var r) ? r : throw Err("Can not find the object referenced by `" + rn + "`", li);
                        case "Static":
                            Only("Member");
                            var mem = (string)Arg("Member", 0, true);
                            int d = mem.LastIndexOf('.');
                            if (d < 0) throw Err("Syntax for x:Static is [Member=][prefix:]typeName.staticMemberName", li);
                            var st = TypeName(mem.Substring(0, d), el);
                            string mn = mem.Substring(d + 1);
                            var sf = st.GetField(mn, BindingFlags.Public | BindingFlags.Static);
                            if (sf != null) return sf.GetValue(null);
                            var sp = st.GetProperty(mn, BindingFlags.Public | BindingFlags.Static);
                            if (sp != null) return sp.GetValue(null);
                            throw Err("No static member found for " + mem, li);
                    }
                if (ns == XF)
                    switch (name)
                    {
                        case "Binding":
                            // Only these six named arguments are accepted, so FallbackValue,
                            // TargetNullValue and UpdateSourceEventName, which Xamarin.Forms'
                            // Binding markup extension takes, throw "has no property" here.
                            Only("Path", "Mode", "Converter", "ConverterParameter", "StringFormat", "Source");
                            var mode = Arg("Mode", -1);
                            var conv = Arg("Converter", -1);
                            if (conv != null && !(conv is IValueConverter)) throw Err("Converter " + conv.GetType().Name + " is not an IValueConverter", li);
                            return new Binding((string)Arg("Path", 0) ?? ".", mode == null ? BindingMode.Default : (BindingMode)Enum.Parse(typeof(BindingMode), (string)mode, true),
                                (IValueConverter)conv, Arg("ConverterParameter", -1), (string)Arg("StringFormat", -1), Arg("Source", -1));
                        case "StaticResource":
                        // DynamicResource is resolved once, just like StaticResource, and the
                        // value is stored directly. Xamarin.Forms instead links the property to
                        // the resource key, so the property follows later changes to that
                        // resource; that link is absent here.
                        case "DynamicResource":
                            Only("Key");
                            return FindResource((string)Arg("Key", 0, true), li);
                        case "OnPlatform":
                            var plat = Platform();
                            Only("Android", "iOS", "UWP", "macOS", "GTK", "Tizen", "WPF", "Default", "Converter", "ConverterParameter");
                            var pv = m.Named.ContainsKey(plat) ? Arg(plat, -1) : Arg("Default", 0);
                            if (pv == null) return target != null && target.IsValueType ? Activator.CreateInstance(target) : null;
                            return target == null || !(pv is string ps) ? pv : Convert(ps, target, null, li);
                    }
                var xt = TryType(ns, name + "Extension", el) ?? TryType(ns, name, el);
                if (xt == null || !typeof(IMarkupExtension).IsAssignableFrom(xt)) throw Err("Markup extension {" + m.Name + "} not found", li);
                var ext = Activator.CreateInstance(xt);
                foreach (var kv in m.Named)
                {
                    var mb = Find(ext, null, kv.Key, li);
                    SetMember(ext, mb, kv.Value is Markup nm ? Eval(nm, mb.Type, el, li) : kv.Value, li);
                }
                if (m.Pos.Count > 0)
                {
                    var cp = ContentPropertyOf(xt) ?? throw Err("{" + m.Name + "} takes no positional argument", li);
                    var mb = Find(ext, null, cp, li);
                    SetMember(ext, mb, m.Pos[0] is Markup pm ? Eval(pm, mb.Type, el, li) : m.Pos[0], li);
                }
                // ProvideValue gets a null service provider here. Xamarin.Forms passes a service
                // provider that gives extensions the target object, the property and the root, so
                // any custom extension that asks it for those services cannot get them in this
                // stub.
                return ((IMarkupExtension)ext).ProvideValue(null);
            }

            // ---------- types ----------
            Type TryType(string ns, string name, XElement el)
            {
                string key = ns + "|" + name + "|" + Asm.FullName;
                lock (TypeCache)
                    if (TypeCache.TryGetValue(key, out var cached)) return cached;
                Type t = null;
                if (ns == XF)
                    t = new[] { "Xamarin.Forms.", "Xamarin.Forms.StyleSheets.", "Xamarin.Forms.Xaml." }
                        .Select(p => typeof(Element).Assembly.GetType(p + name)).FirstOrDefault(x => x != null);
                else if (ns == X) XTypes.TryGetValue(name, out t);
                else if (ns.StartsWith("clr-namespace:") || ns.StartsWith("using:"))
                {
                    var parts = ns.Substring(ns.IndexOf(':') + 1).Split(';');
                    string clr = parts[0].Trim(), asmName = parts.Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("assembly="))?.Substring(9);
                    var asms = new List<Assembly>();
                    if (asmName == "mscorlib") asms.Add(typeof(object).Assembly);
                    else if (asmName != null) try { asms.Add(Assembly.Load(new AssemblyName(asmName))); } catch { }
                    asms.Add(Asm);
                    foreach (var r in Asm.GetReferencedAssemblies()) try { asms.Add(Assembly.Load(r)); } catch { }
                    asms.AddRange(AppDomain.CurrentDomain.GetAssemblies());
                    t = asms.Select(a => a.GetType(clr + "." + name)).FirstOrDefault(x => x != null)
                        ?? Probe().Select(a => a.GetType(clr + "." + name)).FirstOrDefault(x => x != null);
                }
                lock (TypeCache) TypeCache[key] = t;
                return t;
            }

            static List<Assembly> probed;

            // last resort: assemblies next to the app that nothing has loaded yet (XAML-only uses)
            static List<Assembly> Probe()
            {
                lock (TypeCache)
                    return probed ?? (probed = System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll").Select(f =>
                    {
                        try { return Assembly.Load(AssemblyName.GetAssemblyName(f)); } catch { return null; }
                    }).Where(a => a != null).ToList());
            }

            Type ResolveType(string ns, string name, XElement el, string typeArgs)
            {
                string arity = typeArgs == null ? "" : "`" + typeArgs.Split(',').Length;
                var t = TryType(ns, name + arity, el);
                if (t == null) throw Err("Type " + name + " not found in xmlns " + ns, el);
                if (typeArgs != null) t = t.MakeGenericType(typeArgs.Split(',').Select(a => TypeName(a.Trim(), el)).ToArray());
                return t;
            }

            Type TypeName(string qualified, XElement el)
            {
                int c = qualified.IndexOf(':');
                var ns = c < 0 ? el.GetDefaultNamespace() : el.GetNamespaceOfPrefix(qualified.Substring(0, c));
                if (ns == null) throw Err("Undeclared prefix in " + qualified, el);
                return ResolveType(ns.NamespaceName, qualified.Substring(c + 1), el, null);
            }

            // ---------- values ----------
            object Coerce(object v, Type t, IXmlLineInfo li)
            {
                if (v == null || t.IsInstanceOfType(v)) return v;
                if (v is string s) return Convert(s, t, null, li);
                var u = Nullable.GetUnderlyingType(t) ?? t;
                var op = u.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(v.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
                    .FirstOrDefault(x => (x.Name == "op_Implicit" || x.Name == "op_Explicit") && x.ReturnType == u && x.GetParameters()[0].ParameterType.IsInstanceOfType(v));
                if (op != null) return op.Invoke(null, new[] { v });
                if (v is IConvertible && (u.IsPrimitive || u == typeof(decimal))) return System.Convert.ChangeType(v, u, Inv);
                throw Err("Cannot assign a " + v.GetType().FullName + " to a property of type " + t.FullName, li);
            }

            internal object Convert(string s, Type t, MemberInfo info, IXmlLineInfo li)
            {
                try { return ConvertCore(s, t, info, li); }
                catch (XamlParseException) { throw; }
                catch (Exception e) { throw Err("Cannot convert \"" + s + "\" into " + t.FullName + ": " + e.Message, li, e); }
            }

            object ConvertCore(string s, Type t, MemberInfo info, IXmlLineInfo li)
            {
                if (t == typeof(string) || t == typeof(object)) return s;
                var conv = Converter(info);
                if (conv != null) return conv(s);
                var u = Nullable.GetUnderlyingType(t);
                if (u != null) return s.Length == 0 ? null : ConvertCore(s, u, null, li);
                if (t.IsEnum) return Enum.Parse(t, s.Replace('|', ','), true);
                if (t == typeof(bool)) return bool.Parse(s);
                if (t == typeof(double) && info?.Name.StartsWith("FontSize") == true && !char.IsDigit(s[0]) && s[0] != '.')
                    return NamedSize(s, info.DeclaringType);
                if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(s, t, Inv);
                if (t == typeof(TimeSpan)) return TimeSpan.Parse(s, Inv);
                if (t == typeof(DateTime)) return DateTime.Parse(s, Inv);
                if (t == typeof(Uri)) return new Uri(s, UriKind.RelativeOrAbsolute);
                if (t == typeof(Type)) return TypeName(s, li as XElement ?? (li as XAttribute)?.Parent);
                double[] Nums() => s.Split(',').Select(x => double.Parse(x.Trim(), Inv)).ToArray();
                switch (t.FullName)
                {
                    case "Xamarin.Forms.Color":
                        if (s.StartsWith("#")) return t.GetMethod("FromHex", new[] { typeof(string) }).Invoke(null, new object[] { s });
                        break;
                    case "Xamarin.Forms.Thickness":
                    case "Xamarin.Forms.Rectangle":
                    case "Xamarin.Forms.Size":
                    case "Xamarin.Forms.Point":
                    case "Xamarin.Forms.CornerRadius":
                        var n = Nums();
                        var ctor = t.GetConstructors().FirstOrDefault(x => x.GetParameters().Length == n.Length && x.GetParameters().All(p => p.ParameterType == typeof(double)))
                            ?? throw Err("\"" + s + "\" has " + n.Length + " numbers, not valid for " + t.Name, li);
                        return ctor.Invoke(n.Cast<object>().ToArray());
                    case "Xamarin.Forms.GridLength":
                        if (string.Equals(s, "Auto", StringComparison.OrdinalIgnoreCase)) return t.GetField("Auto")?.GetValue(null) ?? t.GetProperty("Auto").GetValue(null);
                        var unit = t.Assembly.GetType("Xamarin.Forms.GridUnitType");
                        bool star = s.EndsWith("*");
                        double len = star ? (s.Length == 1 ? 1 : double.Parse(s.TrimEnd('*'), Inv)) : double.Parse(s, Inv);
                        return Activator.CreateInstance(t, len, Enum.Parse(unit, star ? "Star" : "Absolute"));
                    case "Xamarin.Forms.RowDefinitionCollection":
                    case "Xamarin.Forms.ColumnDefinitionCollection":
                        bool row = t.Name.StartsWith("Row");
                        var coll = (IList)Activator.CreateInstance(t);
                        var dt = t.Assembly.GetType(row ? "Xamarin.Forms.RowDefinition" : "Xamarin.Forms.ColumnDefinition");
                        var gl = t.Assembly.GetType("Xamarin.Forms.GridLength");
                        foreach (var part in s.Split(','))
                        {
                            var d = Activator.CreateInstance(dt);
                            dt.GetProperty(row ? "Height" : "Width").SetValue(d, ConvertCore(part.Trim(), gl, null, li));
                            coll.Add(d);
                        }
                        return coll;
                    case "Xamarin.Forms.ImageSource":
                        bool uri = Uri.TryCreate(s, UriKind.Absolute, out var abs) && abs.Scheme != "file";
                        var fm = t.GetMethod(uri ? "FromUri" : "FromFile", BindingFlags.Public | BindingFlags.Static);
                        if (fm != null) return fm.Invoke(null, new object[] { uri ? (object)abs : s });
                        break;
                }
                if (typeof(IEnumerable<string>).IsAssignableFrom(t) || t.IsAssignableFrom(typeof(List<string>)))
                {
                    var items = s.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
                    if (t.IsAssignableFrom(typeof(List<string>))) return items;
                }
                var tc = Converter(t);
                if (tc != null) return tc(s);
                var stat = (object)t.GetField(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase) ?? t.GetProperty(s, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
                if (stat is FieldInfo sfi && t.IsAssignableFrom(sfi.FieldType)) return sfi.GetValue(null);
                if (stat is PropertyInfo spi && t.IsAssignableFrom(spi.PropertyType)) return spi.GetValue(null);
                var imp = t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == "op_Implicit" && x.ReturnType == t && x.GetParameters()[0].ParameterType == typeof(string));
                if (imp != null) return imp.Invoke(null, new object[] { s });
                throw Err("Cannot convert \"" + s + "\" into " + t.FullName, li);
            }

            static Func<string, object> Converter(ICustomAttributeProvider where)
            {
                var a = where?.GetCustomAttributes(true).FirstOrDefault(x => x.GetType().Name == "TypeConverterAttribute");
                if (a == null) return null;
                var ct = a.GetType().GetProperty("ConverterType")?.GetValue(a) as Type
                    ?? Type.GetType(a.GetType().GetProperty("ConverterTypeName")?.GetValue(a) as string ?? "");
                var cm = ct?.GetMethod("ConvertFromInvariantString", new[] { typeof(string) });
                if (cm == null) return null;
                var inst = Activator.CreateInstance(ct);
                return s => { try { return cm.Invoke(inst, new object[] { s }); } catch (TargetInvocationException e) { throw e.InnerException; } };
            }

            static object NamedSize(string s, Type owner)
            {
                var ns = typeof(Element).Assembly.GetType("Xamarin.Forms.NamedSize");
                var gns = typeof(Element).Assembly.GetType("Xamarin.Forms.Device")?.GetMethods(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(x => x.Name == "GetNamedSize" && x.GetParameters().Length == 2 && x.GetParameters()[1].ParameterType == typeof(Type));
                // Only when Device.GetNamedSize cannot be found does the fixed table below apply.
                // Each name then gets one platform-independent size, for example "Large" gives
                // 22.0 whatever the owner type. Xamarin.Forms asks the running platform, whose
                // sizes differ by platform and by owner type.
                if (ns != null && gns != null) return gns.Invoke(null, new[] { Enum.Parse(ns, s, true), owner });
                switch (s.ToLowerInvariant())
                {
                    case "micro": return 10.0;
                    case "small": case "caption": return 12.0;
                    case "medium": case "body": case "subtitle": return 16.0;
                    case "large": return 22.0;
                    case "title": return 24.0;
                    case "default": case "header": return 14.0;
                }
                throw new FormatException("\"" + s + "\" is not a NamedSize");
            }
        }
    }
}
