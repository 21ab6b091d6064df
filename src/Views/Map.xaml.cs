/*
 * Shows a map centred on the navigation parameter, which must be a boxed BasicGeoposition, or the
 * cast in OnNavigatedTo throws.
 */
using Windows.Devices.Geolocation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace rallavik.Views
{
    public sealed partial class Map : Page
    {
        public Map()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            mapYasMarina.Center = new Geopoint((BasicGeoposition)e.Parameter);
            base.OnNavigatedTo(e);
        }
    }
}
