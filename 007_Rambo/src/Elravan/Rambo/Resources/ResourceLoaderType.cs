namespace Elravan.Rambo.Resources
{
    /// <summary>
    /// Where the client's bundles come from (config "resourceLoaderType"): Bundle from the CDN
    /// by manifest, Remote from the resources URL, LOCAL and EDITOR from local folders; the web
    /// player's types load the locale from the CDN.
    /// </summary>
    public enum ResourceLoaderType
    {
        Bundle,
        Remote,
        LOCAL,
        EDITOR,
        WEB,
        WEB_START,
        Chanka
    }
}
