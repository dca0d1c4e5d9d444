namespace Elravan.Network
{
    /// <summary>
    /// Loader that keeps the response as it came; read it through RawData or Bytes.
    /// </summary>
    public class RawLoader : RequestLoader
    {
        public RawLoader(string actionName, bool printLoadedData)
            : base(actionName, printLoadedData)
        {
        }

        protected override bool Parse()
        {
            return true;
        }
    }
}
