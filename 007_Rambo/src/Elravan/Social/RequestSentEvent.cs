namespace Elravan.Social
{
    /// <summary>
    /// Friends invited through Facebook: their Facebook ids, comma separated.
    /// </summary>
    public class RequestSentEvent
    {
        public string FacebookId { get; private set; }

        public void SetIds(string[] ids)
        {
            FacebookId = string.Join(",", ids);
        }
    }
}
