// Stand-in for the Windows Runtime (the phone) on a console: the screen is standard output, the user standard input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Windows.Devices.Geolocation;
using Windows.Devices.Geolocation.Geofencing;
using Windows.Phone.UI.Input;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace System.Runtime.InteropServices.WindowsRuntime { }
namespace Windows.System { }
namespace Windows.UI.Xaml.Data { }
namespace Windows.UI.Xaml.Media.Animation { }

namespace Windows.ApplicationModel.Activation { public class LaunchActivatedEventArgs { } }

namespace Windows.ApplicationModel.Core
{
    public static class CoreApplication { public static CoreApplicationView MainView = new(); }
    public class CoreApplicationView { public CoreWindow CoreWindow = new(); }
}

namespace Windows.UI.Core
{
    public enum CoreDispatcherPriority { Normal }
    public class CoreWindow { public CoreDispatcher Dispatcher = new(); }
    public class CoreDispatcher
    {
        /// <summary>
        /// Runs the callback at once on the calling thread and returns a finished task, whereas the
        /// Windows Runtime dispatcher queues the callback to run later on the UI thread.
        /// </summary>
        public Task RunAsync(CoreDispatcherPriority priority, Action callback) { callback(); return Task.CompletedTask; }
    }
}

namespace Windows.UI.Popups
{
    // Shown as a line and dismissed at once.
    public class MessageDialog(string content)
    {
        public Task ShowAsync() { Console.WriteLine("[dialog] " + content); return Task.CompletedTask; }
    }
}

namespace Windows.Phone.UI.Input
{
    public class BackPressedEventArgs { public bool Handled; }
    public static class HardwareButtons
    {
        public static event EventHandler<BackPressedEventArgs> BackPressed;
        internal static bool Press() { var e = new BackPressedEventArgs(); BackPressed?.Invoke(null, e); return e.Handled; }
    }
}

namespace Windows.Devices.Geolocation
{
    public struct BasicGeoposition { public double Latitude, Longitude, Altitude; }
    public record Geocircle(BasicGeoposition Center, double Radius);
    public record Geopoint(BasicGeoposition Position);
}

namespace Windows.Devices.Geolocation.Geofencing
{
    public enum GeofenceState { None, Entered, Exited, Removed = 4 }
    [Flags] public enum MonitoredGeofenceStates { None, Entered, Exited, Removed = 4 }
    public record GeofenceStateChangeReport(Geofence Geofence, GeofenceState NewState);

    // Dwell time and duration are left aside.
    public class Geofence(string id, Geocircle circle, MonitoredGeofenceStates states, bool singleUse, TimeSpan dwellTime, DateTimeOffset startTime, TimeSpan duration)
    {
        bool inside;

        static double Radians(double degrees) => degrees * Math.PI / 180;

        // Reports a monitored change between outside and inside the circle (metres).
        internal void Move(BasicGeoposition p, List<GeofenceStateChangeReport> reports)
        {
            var c = circle.Center;
            double x = Radians(p.Longitude - c.Longitude) * Math.Cos(Radians(c.Latitude)), y = Radians(p.Latitude - c.Latitude);
            bool now = 6371000 * Math.Sqrt(x * x + y * y) <= circle.Radius;
            var state = now ? GeofenceState.Entered : GeofenceState.Exited;
            if (now != inside && states.HasFlag((MonitoredGeofenceStates)state)) reports.Add(new(this, state));
            inside = now;
        }
    }

    public class GeofenceMonitor
    {
        public static GeofenceMonitor Current = new();
        public IList<Geofence> Geofences = new List<Geofence>();
        public event Action<GeofenceMonitor, object> GeofenceStateChanged;
        List<GeofenceStateChangeReport> reports = new();

        public IReadOnlyList<GeofenceStateChangeReport> ReadReports() { var read = reports; reports = new(); return read; }

        internal void Move(BasicGeoposition p)
        {
            foreach (var geofence in Geofences) geofence.Move(p, reports);
            if (reports.Count > 0) GeofenceStateChanged?.Invoke(this, null);
        }
    }
}

namespace Windows.UI.Xaml
{
    public class RoutedEventArgs { }
    public class FrameworkElement
    {
        public object DataContext;

        // {Binding Path}: the target's property follows the DataContext's.
        protected void Bind(object target, string property, string path)
        {
            var source = DataContext;
            void Update() => target.GetType().GetProperty(property).SetValue(target, source.GetType().GetProperty(path).GetValue(source));
            Update();
            if (source is INotifyPropertyChanged notifier) notifier.PropertyChanged += (s, e) => { if (e.PropertyName == path) Update(); };
        }
    }
    /// <summary>
    /// Activate does nothing here, whereas the Windows Runtime shows the window and brings it to
    /// the front.
    /// </summary>
    public class Window { public static Window Current = new(); public object Content; public void Activate() { } }

    public class Application
    {
        protected virtual void OnLaunched(Windows.ApplicationModel.Activation.LaunchActivatedEventArgs e) { }

        /// <summary>
        /// Passes null both to the callback and as the OnLaunched arguments, where the Windows
        /// Runtime passes argument objects.
        /// </summary>
        public static void Start(Func<object, Application> callback) { callback(null).OnLaunched(null); Run(Console.In); }

        // Plays the user's lines; the app closes where no page takes a back press.
        internal static void Run(TextReader input)
        {
            for (string line; (line = input.ReadLine()) != null;)
            {
                var a = line.Split(' ');
                var page = ((Frame)Window.Current.Content).Content;
                if (a[0] == "back" && !HardwareButtons.Press()) return;
                if (a[0] == "at") GeofenceMonitor.Current.Move(new() { Latitude = double.Parse(a[1]), Longitude = double.Parse(a[2]) });
                if (a[0] != "tap") continue;
                var control = page.GetType().GetField(a[1], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
                if (a.Length > 2) ((GridView)control).SelectedIndex = int.Parse(a[2]); else ((Button)control).Tap();
            }
        }
    }
}

namespace Windows.UI.Xaml.Navigation { public class NavigationEventArgs { public object Parameter; } }

namespace Windows.UI.Xaml.Controls
{
    public class SelectionChangedEventArgs { }

    public class Page : FrameworkElement
    {
        public Frame Frame;
        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(NavigationEventArgs e) { }
        internal void To(object parameter) => OnNavigatedTo(new() { Parameter = parameter });
        internal void From() => OnNavigatedFrom(new());
    }

    public class Frame
    {
        readonly Stack<(Type, object)> entries = new();
        public object Content;
        public bool CanGoBack => entries.Count > 1;

        public void Navigate(Type page, object parameter = null) { entries.Push((page, parameter)); Show(); }
        public void GoBack() { entries.Pop(); Show(); }

        // A new page each visit, as for a page that isn't cached.
        void Show()
        {
            var (type, parameter) = entries.Peek();
            (Content as Page)?.From();
            Console.WriteLine("[page] " + type.Name);
            var page = (Page)Activator.CreateInstance(type);
            page.Frame = this;
            Content = page;
            page.To(parameter);
        }
    }

    public class GridView
    {
        IList items;
        int selected = -1;
        public event Action<object, SelectionChangedEventArgs> SelectionChanged;
        // With no item template, an item shows as its text.
        public object ItemsSource { set { items = (IList)value; for (int i = 0; i < items?.Count; i++) Console.WriteLine($"[item {i}] {items[i]}"); } }
        public object SelectedItem => selected < 0 ? null : items[selected];
        public int SelectedIndex { set { selected = value; SelectionChanged?.Invoke(this, new()); } }
    }

    public class Button
    {
        public event Action<object, RoutedEventArgs> Click;
        internal void Tap() => Click?.Invoke(this, new());
    }

    /// <summary>
    /// Writes the address to standard output instead of loading the page.
    /// </summary>
    public class WebView { public void Navigate(Uri source) => Console.WriteLine("[web] " + source); }
}

namespace Windows.UI.Xaml.Controls.Maps
{
    public class MapControl
    {
        /// <summary>
        /// Center can only be set here, and the value is printed rather than stored; the real
        /// MapControl can also return it.
        /// </summary>
        public Geopoint Center { set => Console.WriteLine($"[map] {value.Position.Latitude}, {value.Position.Longitude}"); }
    }
}
