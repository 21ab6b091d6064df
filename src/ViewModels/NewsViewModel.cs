using System;
using System.ComponentModel;
using System.Net.Http;
using System.Xml.Linq;
using  Windows.Devices.Geolocation;
using Windows.Devices.Geolocation.Geofencing;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using System.Collections.ObjectModel;
using rallavik.Manager;
using rallavik.Model;
using rallavik.Views;
using Windows.ApplicationModel.Core;

namespace rallavik.ViewModels
{
    /// <summary>
    /// Bound as the DataContext of the News page. PropertyChanged lets the GridView show the feed
    /// once it has loaded.
    /// </summary>
    public class NewsViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<NewsItem> _news;
        public ObservableCollection<NewsItem> News
        {
            get { return _news; }
            set
            {
                _news = value;
                // News is replaced as a whole after loading, so without this notification the
                // bound GridView would keep the initial null.
                NotifyPropertyChanged("News");
            }
        }

        public NewsViewModel()
        {            
            Init();
        }

        /// <summary>
        /// This runs from the constructor without being awaited, so News is null until GetFeed
        /// completes. The geofence is only set up after the feed loads; if GetFeed throws, it is
        /// never created.
        /// </summary>
        public async void Init()
        {
            NetworkManager _networkmanager = new NetworkManager();
            try { News = await _networkmanager.GetFeed(); }
            catch (Exception) { return; }

            // Subscribing before the geofence is added means reports for the new geofence reach
            // this handler.
            GeofenceMonitor.Current.GeofenceStateChanged += Current_GeofenceStateChanged;
            CreateGeofence();
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // this is called when the state of your geofncence changes.  This could be multiple geofences
        private async void Current_GeofenceStateChanged(GeofenceMonitor sender, Object args)
        {
            // Reports are read here, before dispatching, and the UI loop works on this snapshot.
            var reports = sender.ReadReports();

            // this is the UI thread, used to show a message dialog required to update UI
            await CoreApplication.MainView.CoreWindow.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                // Loop through each geofence to see what it's state is
                foreach (var report in reports)
                {
                    GeofenceState state = report.NewState;
                    Geofence geofence = report.Geofence;

                    // if the user has remove geofence, then we can remove the geofence
                    if (state == GeofenceState.Removed)
                    {
                        GeofenceMonitor.Current.Geofences.Remove(geofence);
                    }
                    else if (state == GeofenceState.Entered)
                    {
                        // display message dialog that user has arived at their destination
                        var messageDialog = new MessageDialog("You are in Yas Marina");
                        // Awaiting the dialog means the map opens only after the user dismisses
                        // it.
                        await messageDialog.ShowAsync();

                        ((Frame)Window.Current.Content).Navigate(typeof(Map), new BasicGeoposition() { Latitude = 24.4672409, Longitude = 54.6079116 });
                    }
                }               
            });
        }

        private void CreateGeofence()
        {
            Geofence geofence = null;
            var yasMarinaPosition = new BasicGeoposition()
            {
                Latitude = 24.4672409,
                Longitude = 54.6079116,
                Altitude = 0.0
            };
            // The radius is in metres, so this is a 20 km circle around the point.
            var geocircle = new Geocircle(yasMarinaPosition, 20000);
            // want to listen for enter geofence, exit geofence, remove geofence so we know when the user has arrived
            MonitoredGeofenceStates mask = 0;
            mask |= MonitoredGeofenceStates.Entered;
            mask |= MonitoredGeofenceStates.Exited;
            mask |= MonitoredGeofenceStates.Removed;

            // have the geofence send us events when entered for at least 5 seconds (just for demo purposes, otherwise it would send us the entered event right away when we get to the destination)
            geofence = new Geofence("yasmarina", geocircle, mask, false, TimeSpan.FromSeconds(5), DateTimeOffset.Now, TimeSpan.FromDays(1));

            // remove old geofence OR multiple geofences can be created at the same time
            if (GeofenceMonitor.Current.Geofences.Count > 0)
                GeofenceMonitor.Current.Geofences.RemoveAt(0);

            GeofenceMonitor.Current.Geofences.Add(geofence);
        }
    }
}
