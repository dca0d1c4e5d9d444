namespace Elravan.Social
{
    /// <summary>
    /// The set of social providers a game's auth factory makes.
    /// </summary>
    public interface ISocialProviders
    {
    }
}
