/*
 * Shows news items through a NewsViewModel set as the data context. Picking an item in grvNews
 * opens NewsDetail with that NewsItem, then clears the selection.
 */
using rallavik.Model;
using rallavik.ViewModels;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;

namespace rallavik.Views
{
    public sealed partial class News : Page
    {
        public News()
        {
            this.DataContext = new NewsViewModel();
            this.InitializeComponent();
        }       

        private void grvNews_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (grvNews.SelectedItem == null)
                return;

            var blogPost = grvNews.SelectedItem as NewsItem;

            Frame.Navigate(typeof(NewsDetail), blogPost);            
            // Clearing the selection lets the same item be picked again later; it re-raises
            // SelectionChanged with a null SelectedItem, which the check above returns on.
            grvNews.SelectedIndex = -1;
        }
       
    }
}
