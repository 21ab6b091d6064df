/*
 * Shows a NewsItem's Link in the wvArticle web view. The hardware back button and btnBack both
 * step back in the frame. The BackPressed handler is attached in the constructor and detached in
 * OnNavigatedFrom.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;
using rallavik.Model;
using Windows.System;
using Windows.Phone.UI.Input;

namespace rallavik.Views
{
    public sealed partial class NewsDetail : Page
    {
        public NewsDetail()
        {
            this.InitializeComponent();
            HardwareButtons.BackPressed += HardwareButtons_BackPressed;
        }
        /// <summary>
        /// Registered in the constructor and unregistered when the page is left.
        /// </summary>
        private void HardwareButtons_BackPressed(object sender, BackPressedEventArgs e)
        {
            // With no frame history, the press is left unhandled for the system to process.
            bool canGoBack = (this.Frame != null) && this.Frame.CanGoBack;

            if (canGoBack)
            {
                e.Handled = true; // handle the request and indicate so
                Frame.GoBack();
            }
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            if (e.Parameter != null)
            {
                var newsDetail = e.Parameter as NewsItem;
                // The parameter is expected to be a NewsItem whose Link is an absolute URI; the
                // Uri constructor throws on a relative or malformed string.
                wvArticle.Navigate(new Uri(newsDetail.Link, UriKind.Absolute));
            }
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Detaching here stops a page that has been left from reacting to later back presses.
            HardwareButtons.BackPressed -= HardwareButtons_BackPressed;
            base.OnNavigatedFrom(e);
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            Frame.GoBack();
        }        
    }
}
