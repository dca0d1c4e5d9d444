namespace Elravan.Adjust
{
    /// <summary>
    /// The app secret the Adjust SDK signs its requests with (config "adjust").
    /// </summary>
    public class AdjustSecret
    {
        public long Id { get; set; }
        public long Info1 { get; set; }
        public long Info2 { get; set; }
        public long Info3 { get; set; }
        public long Info4 { get; set; }
    }
}
