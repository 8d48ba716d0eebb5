// Stand-in for Xamarin.Forms (not served here): public surface of the XAML step (Xamarin.Forms.Xaml):
// LoadFromXaml, FindByName, XamlParseException, XamlResourceIdAttribute, IMarkupExtension.
using System;
using System.Reflection;
using System.Xml;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            XamlLoader.Load(view, callingType);
            return view;
        }
    }

    public class XamlParseException : Exception
    {
        public XamlParseException(string message, IXmlLineInfo xmlInfo, string file = null, Exception innerException = null)
            : base(Format(message, xmlInfo, file), innerException)
        {
            XmlInfo = xmlInfo;
            File = file;
        }

        public IXmlLineInfo XmlInfo { get; }
        public string File { get; }

        /// <summary>
        /// The message comes out as file(line,pos): message here, unlike Xamarin.Forms, which puts
        /// "Position line:pos." in front of the message.
        /// </summary>
        static string Format(string message, IXmlLineInfo li, string file)
        {
            string pos = li != null && li.HasLineInfo() ? "(" + li.LineNumber + "," + li.LinePosition + ")" : "";
            return (file ?? "") + pos + (file != null || pos.Length > 0 ? ": " : "") + message;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class XamlResourceIdAttribute : Attribute
    {
        public XamlResourceIdAttribute(string resourceId, string path, Type type)
        {
            ResourceId = resourceId;
            Path = path;
            Type = type;
        }

        public string ResourceId { get; }
        public string Path { get; }
        public Type Type { get; }
    }

    public interface IMarkupExtension
    {
        object ProvideValue(IServiceProvider serviceProvider);
    }

    public interface IMarkupExtension<out T> : IMarkupExtension
    {
        new T ProvideValue(IServiceProvider serviceProvider);
    }
}

namespace Xamarin.Forms
{
    public static class NameScopeExtensions
    {
        // Walks up from the element to the nearest XAML name scope (page root or DataTemplate content root).
        public static T FindByName<T>(this Element element, string name)
        {
            for (object e = element; e != null; e = (e as Element)?.Parent)
            {
                var scope = XamlLoader.ScopeOf(e);
                if (scope != null)
                    return scope.TryGetValue(name, out var v) && v is T t ? t : default(T);
            }
            return default(T);
        }
    }
}
