namespace AdvRankSearcher.Model
{
    /// <summary>
    /// A company of the rank search: its shop's name and home page.
    /// </summary>
    public class Company
    {
        public Company(long id, string name, string url)
        {
            Id = id;
            Name = name;
            Url = url;
        }

        public long Id { get; }
        public string Name { get; }
        public string Url { get; }
    }
}
