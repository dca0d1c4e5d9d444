namespace Rambo.Services.ServerAdapter
{
    /// <summary>
    /// The parts of a replay story posted to the social network: its action and object types, its
    /// title and text, and its icon.
    /// </summary>
    public class ReplayStoryData
    {
        public string ActionName { get; set; }
        public string ObjectName { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
    }
}
