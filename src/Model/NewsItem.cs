namespace rallavik.Model
{
    public class NewsItem
    {
        public string Title { get; set; }
        public string Link { get; set; }

        // The news GridView has no item template, so an item shows as this text.
        public override string ToString()
        {
            return Title;
        }
    }
}
