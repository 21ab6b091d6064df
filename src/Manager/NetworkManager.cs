using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using rallavik.Model;

namespace rallavik.Manager
{
    public class NetworkManager
    {
        // A placeholder: the setting RALLAVIK_FEED points the app at the feed.
        private const string FeedUri = "http://rallavik.example/rss.xml";

        // One GET of the RSS 2.0 feed: a NewsItem for each item, in order.
        public async Task<ObservableCollection<NewsItem>> GetFeed()
        {
            var feed = XDocument.Parse(await new HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("RALLAVIK_FEED") ?? FeedUri));
            return new ObservableCollection<NewsItem>(feed.Descendants("item").Select(item => new NewsItem { Title = (string)item.Element("title"), Link = (string)item.Element("link") }));
        }
    }
}
