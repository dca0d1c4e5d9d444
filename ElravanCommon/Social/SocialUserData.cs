namespace Elravan.Social
{
    /// <summary>
    /// A user of a social platform, as its friend list gives it.
    /// </summary>
    public class SocialUserData
    {
        public SocialUserData(SocialPlatform platform, string id, string name, string pictureUrl)
        {
            Platform = platform;
            Id = id;
            Name = name;
            PictureUrl = pictureUrl;
        }

        public SocialPlatform Platform { get; private set; }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public string PictureUrl { get; private set; }
    }
}
