/*
 * Starts the app by putting a new Frame in the window as its content, navigating that frame to the
 * News page with no parameter, and then activating the window.
 */
using rallavik.Views;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace rallavik
{
    public sealed partial class App : Application
    {
        public App()
        {
            this.InitializeComponent();
        }

        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            var rootFrame = new Frame();
            Window.Current.Content = rootFrame;
            rootFrame.Navigate(typeof(News));
            Window.Current.Activate();
        }
    }
}
