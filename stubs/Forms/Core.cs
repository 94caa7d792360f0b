// Stand-in for Xamarin.Forms (not served here): bindable objects, bindings, the element tree,
// Device and the small value types the app uses. Written from the app's calls; no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Stubs;

namespace Xamarin.Forms
{
    public enum BindingMode { Default, TwoWay, OneWay, OneWayToSource, OneTime }
    public enum TargetPlatform { Other, iOS, Android, WinPhone, Windows }
    public enum NamedSize { Default, Micro, Small, Medium, Large }

    public class BindableProperty
    {
        public Type ReturnType { get; private set; }
        public object DefaultValue { get; private set; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null, BindingMode defaultBindingMode = BindingMode.OneWay)
        {
            // Name, declaring type and default binding mode are ignored here; Xamarin.Forms keeps
            // them on the property.
            return new BindableProperty { ReturnType = returnType, DefaultValue = defaultValue };
        }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public string StringFormat { get; set; }
    }

    public class Binding : BindingBase
    {
        public string Path { get; set; }
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }

        /// <summary>
        /// mode is dropped here, so a TwoWay binding never writes back, unlike in Xamarin.Forms.
        /// </summary>
        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null, string stringFormat = null)
        {
            Path = path;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
        }

        internal object Evaluate(object context, Type targetType)
        {
            object value = context;
            foreach (var part in (Path ?? ".").Split('.').Where(p => p.Length > 0))
            {
                if (value == null) break;
                var property = value.GetType().GetProperty(part);
                // A property that is not found gives null here, and only plain properties are
                // read, not the indexers that Xamarin.Forms paths allow.
                value = property?.GetValue(value);
            }
            if (Converter != null) value = Converter.Convert(value, targetType, ConverterParameter, CultureInfo.CurrentUICulture);
            if (StringFormat != null) value = string.Format(StringFormat, value);
            return value;
        }
    }

    public class BindableObject
    {
        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        readonly Dictionary<BindableProperty, Binding> bindings = new Dictionary<BindableProperty, Binding>();
        object bindingContext;
        bool contextIsOwn;

        public object GetValue(BindableProperty property)
        {
            return values.TryGetValue(property, out var value) ? value : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            // Raises no PropertyChanged here; bindings are evaluated only when set or when the
            // context changes, not when the source raises PropertyChanged as in Xamarin.Forms.
            values[property] = Coerce(value, property.ReturnType);
        }

        static object Coerce(object value, Type type)
        {
            if (value is string text && type == typeof(ImageSource)) return (ImageSource)text;
            if (value != null && type == typeof(string) && !(value is string)) return value.ToString();
            return value;
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            // Only Binding is accepted here and any other BindingBase fails the cast, while
            // Xamarin.Forms takes any.
            bindings[targetProperty] = (Binding)binding;
            if (bindingContext != null) SetValue(targetProperty, ((Binding)binding).Evaluate(bindingContext, targetProperty.ReturnType));
        }

        public object BindingContext
        {
            get { return bindingContext; }
            set { contextIsOwn = value != null; ApplyContext(value); }
        }

        internal void Inherit(object context)
        {
            if (!contextIsOwn && context != null) ApplyContext(context);
        }

        void ApplyContext(object context)
        {
            bindingContext = context;
            foreach (var pair in bindings.ToList())
                SetValue(pair.Key, pair.Value.Evaluate(context, pair.Key.ReturnType));
            foreach (var child in LogicalChildren) child.Inherit(context);
        }

        /// <summary>The children the binding context flows to, and that the host walks.</summary>
        public virtual IEnumerable<BindableObject> LogicalChildren { get { return Enumerable.Empty<BindableObject>(); } }

        protected static IEnumerable<BindableObject> Only(BindableObject child)
        {
            return child == null ? Enumerable.Empty<BindableObject>() : new[] { child };
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null)
        {
            self.SetBinding(targetProperty, new Binding(path, mode, converter));
        }
    }

    public class Effect { }

    public class RoutingEffect : Effect
    {
        protected RoutingEffect(string effectId) { }
    }

    public class Element : BindableObject
    {
        public Element Parent { get; set; }
        public string StyleId { get; set; }
        public IList<Effect> Effects { get; } = new List<Effect>();

        /// <summary>Makes <paramref name="child"/> a child of this element (parent and binding context).</summary>
        protected internal void Adopt(Element child)
        {
            if (child == null) return;
            child.Parent = this;
            child.Inherit(BindingContext);
        }
    }

    public class ElementCollection<T> : Collection<T> where T : Element
    {
        readonly Element owner;
        public ElementCollection(Element owner) { this.owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            owner.Adopt(item);
        }
    }

    public class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";

        /// <summary>
        /// Always Android here, and OnPlatform below picks the Android value or action;
        /// Xamarin.Forms uses the platform actually running.
        /// </summary>
        public static string RuntimePlatform { get { return Android; } }
        public static TargetPlatform OS { get { return TargetPlatform.Android; } }

        public static T OnPlatform<T>(T iOS, T Android, T WinPhone) { return Android; }

        public static void OnPlatform(Action iOS = null, Action Android = null, Action WinPhone = null)
        {
            Android?.Invoke();
        }

        public static double GetNamedSize(NamedSize size, Element targetElement)
        {
            // Fixed sizes here; Xamarin.Forms takes them from the platform and the element.
            return size == NamedSize.Large ? 22 : size == NamedSize.Medium ? 17 : 14;
        }

        /// <summary>
        /// Only tells the host instead of opening the URI.
        /// </summary>
        public static void OpenUri(Uri uri) { Phone.Say("open: " + uri); }

        public static void BeginInvokeOnMainThread(Action action) { Phone.Loop.Post(_ => action(), null); }

        public static void StartTimer(TimeSpan interval, Func<bool> callback) { Phone.Loop.AddTimer(interval, callback); }
    }

    public static class MessagingCenter
    {
        /// <summary>Nothing in the app sends a message, so a subscription never hears one.</summary>
        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public Type Implementor { get; private set; }
        public DependencyAttribute(Type implementorType) { Implementor = implementorType; }
    }

    public static class DependencyService
    {
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static T Get<T>() where T : class
        {
            if (!instances.TryGetValue(typeof(T), out var instance))
            {
                var type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => a.GetCustomAttributes<DependencyAttribute>())
                    .Select(d => d.Implementor)
                    .FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
                instance = type == null ? null : Activator.CreateInstance(type);
                instances[typeof(T)] = instance;
            }
            return (T)instance;
        }
    }

    public struct Color
    {
        public double R, G, B, A;

        public Color(double r, double g, double b, double a = 1) { R = r; G = g; B = b; A = a; }

        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            if (hex.Length == 3) hex = string.Concat(hex.Select(c => new string(c, 2)));
            var argb = uint.Parse(hex.Length == 6 ? "FF" + hex : hex, NumberStyles.HexNumber);
            return new Color(((argb >> 16) & 255) / 255.0, ((argb >> 8) & 255) / 255.0, (argb & 255) / 255.0, (argb >> 24) / 255.0);
        }

        public static Color FromRgb(int r, int g, int b) { return new Color(r / 255.0, g / 255.0, b / 255.0); }
        public Color MultiplyAlpha(double alpha) { return new Color(R, G, B, A * alpha); }

        public static readonly Color Transparent = new Color(1, 1, 1, 0);
        public static readonly Color White = new Color(1, 1, 1);
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color Red = new Color(1, 0, 0);
        public static readonly Color Blue = new Color(0, 0, 1);
        public static readonly Color Yellow = new Color(1, 1, 0);
        public static readonly Color Gray = new Color(0.5, 0.5, 0.5);
    }

    public struct Thickness
    {
        public double Left, Top, Right, Bottom;
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double horizontal, double vertical) : this(horizontal, vertical, horizontal, vertical) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public static implicit operator Thickness(double uniform) { return new Thickness(uniform); }
    }

    public struct Rectangle
    {
        public double X, Y, Width, Height;
        public Rectangle(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
    }

    public struct LayoutOptions
    {
        /// <summary>
        /// All of these hold the same default value here, while in Xamarin.Forms each has its own
        /// alignment and expand flag.
        /// </summary>
        public static readonly LayoutOptions Start, Center, End, Fill, StartAndExpand, CenterAndExpand, EndAndExpand, FillAndExpand;
    }

    public enum GridUnitType { Absolute, Star, Auto }

    public struct GridLength
    {
        public double Value; public GridUnitType GridUnitType;
        public GridLength(double value, GridUnitType type = GridUnitType.Absolute) { Value = value; GridUnitType = type; }
        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);
    }

    public class RowDefinition { public GridLength Height { get; set; } }
    public class ColumnDefinition { public GridLength Width { get; set; } }

    public class Easing
    {
        public static readonly Easing SpringIn = new Easing();
    }

    public class Keyboard
    {
        public static readonly Keyboard Text = new Keyboard();
    }

    public class TextChangedEventArgs : EventArgs
    {
        public string NewTextValue { get; private set; }
        public TextChangedEventArgs(string newTextValue) { NewTextValue = newTextValue; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public object SelectedItem { get; private set; }
        public SelectedItemChangedEventArgs(object selectedItem) { SelectedItem = selectedItem; }
    }

    public class ImageSource
    {
        /// <summary>
        /// Every string becomes a file source here, URLs too; Xamarin.Forms makes a UriImageSource
        /// for an absolute non-file URI.
        /// </summary>
        public static implicit operator ImageSource(string source) { return source == null ? null : new FileImageSource { File = source }; }
    }

    public class FileImageSource : ImageSource
    {
        public string File { get; set; }
        public static implicit operator FileImageSource(string file) { return file == null ? null : new FileImageSource { File = file }; }
        public static implicit operator string(FileImageSource file) { return file?.File; }
        public override string ToString() { return File; }
    }

    public class DataTemplate
    {
        public Func<object> LoadTemplate { get; set; }
        protected DataTemplate() { }
        public DataTemplate(Type type) { LoadTemplate = () => Activator.CreateInstance(type); }
        public DataTemplate(Func<object> loadTemplate) { LoadTemplate = loadTemplate; }
        public object CreateContent() { return LoadTemplate?.Invoke(); }
    }

    public static class ViewExtensions
    {
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null)
        {
            // Sets the scale at once and ignores length and easing; it returns true, which in
            // Xamarin.Forms means the animation was cancelled.
            view.Scale = scale;
            return Task.FromResult(true);
        }
    }
}
