// Stand-in for the Windows Runtime's Windows.UI.Xaml: only the members that src/ calls. The phone's
// screen and touch are a console: Application.Start prints the page and takes one command a line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Devices.Sensors;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public delegate void SuspendingEventHandler(object sender, SuspendingEventArgs e);
    public delegate void WindowVisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    public class RoutedEventArgs
    {
    }

    public class DebugSettings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class DependencyObject
    {
        public CoreDispatcher Dispatcher { get; } = new CoreDispatcher();
    }

    public class FrameworkElement : DependencyObject
    {
        public string Name { get; set; }
        public string Language { get; set; }

        public object FindName(string name)
        {
            return this.Name == name ? this : this.ChildElements().Select(c => c.FindName(name)).FirstOrDefault(found => found != null);
        }

        internal virtual IEnumerable<FrameworkElement> ChildElements()
        {
            return Enumerable.Empty<FrameworkElement>();
        }
    }

    public class Window
    {
        public static Window Current { get; } = new Window();
        public FrameworkElement Content { get; set; }
        public bool Visible { get; private set; } = true;
        public event WindowVisibilityChangedEventHandler VisibilityChanged;

        public void Activate()
        {
        }

        /// <summary>The window is hidden or shown again, as when the phone goes to another app and back.</summary>
        public void SetVisible(bool visible)
        {
            if (this.Visible != visible)
            {
                this.Visible = visible;
                this.VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs { Visible = visible });
            }
        }
    }

    public class Application
    {
        public static Application Current { get; private set; }
        public DebugSettings DebugSettings { get; } = new DebugSettings();
        public event SuspendingEventHandler Suspending;

        public Application()
        {
            Current = this;
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        /// <summary>
        /// The host's part: makes the app, launches it and prints the page, then takes one command a line
        /// from standard input: a button's x:Name clicks it, "x y z" (in g) is an accelerometer reading,
        /// "hide" and "show" turn the window's visibility. At the end of input the app is suspended.
        /// </summary>
        public static void Start(Action<object> callback)
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            callback(null);
            Current.OnLaunched(new LaunchActivatedEventArgs { Arguments = string.Join(" ", Environment.GetCommandLineArgs().Skip(1)) });
            Print(Window.Current.Content);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                double[] xyz = line.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double g) ? g : double.NaN).ToArray();
                if (xyz.Length == 3 && !xyz.Any(double.IsNaN))
                {
                    Accelerometer.GetDefault().Report(xyz[0], xyz[1], xyz[2]);
                    continue;
                }
                if (line == "hide" || line == "show")
                    Window.Current.SetVisible(line == "show");
                else if (Window.Current.Content.FindName(line) is Button button)
                    button.PerformClick();
                else
                    continue;
                Print(Window.Current.Content);
            }
            Current.Suspending?.Invoke(Current, new SuspendingEventArgs());
        }

        private static void Print(FrameworkElement element)
        {
            if (element is Button button)
                Console.WriteLine(button.Name + ": [" + button.Content + "] " + (button.IsEnabled ? "enabled" : "disabled"));
            else if (element is TextBlock textBlock)
                Console.WriteLine(textBlock.Text);
            else if (element is ProgressRing ring)
                Console.WriteLine(ring.IsActive ? "(progress ring active)" : "(progress ring inactive)");
            else
                foreach (FrameworkElement child in element.ChildElements())
                    Print(child);
        }

        /// <summary>
        /// Reads the XAML file from the program's folder onto the component: child elements are made by
        /// their name, plain values set the properties of those names, x:Name sets the element's Name and
        /// the component's field, an event's attribute hooks the component's method; the rest is skipped.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XElement root = XElement.Load(Path.Combine(AppContext.BaseDirectory, resourceLocator.AbsolutePath.TrimStart('/')));
            Load(component, component, root);
        }

        private static void Load(object component, object target, XElement element)
        {
            const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                if (attribute.Name.NamespaceName == "http://schemas.microsoft.com/winfx/2006/xaml" && name == "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    component.GetType().GetField(attribute.Value, members)?.SetValue(component, target);
                }
                else if (attribute.Name.Namespace != XNamespace.None || attribute.Value.StartsWith("{"))
                    continue;
                else if (target.GetType().GetEvent(name) is EventInfo handled)
                    handled.AddEventHandler(target, component.GetType().GetMethod(attribute.Value, members).CreateDelegate(handled.EventHandlerType, component));
                else if (target.GetType().GetProperty(name) is PropertyInfo property && property.CanWrite)
                    property.SetValue(target, property.PropertyType == typeof(bool) ? bool.Parse(attribute.Value) : attribute.Value);
            }
            foreach (XElement childElement in element.Elements())
            {
                var child = (FrameworkElement)Activator.CreateInstance(Type.GetType("Windows.UI.Xaml.Controls." + childElement.Name.LocalName));
                Load(component, child, childElement);
                if (target is Panel panel)
                    panel.Children.Add(child);
                else
                    ((ContentControl)target).Content = child;
            }
        }
    }
}
