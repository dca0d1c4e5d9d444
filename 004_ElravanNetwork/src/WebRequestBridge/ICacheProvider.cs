namespace Elravan.Network.WebRequestBridge
{
    /// <summary>
    /// Provides logic of caching assetbundles.
    /// </summary>
    public interface ICacheProvider
    {
        /// <summary>
        /// Removes all records from cache.
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Removes record with given name from cache.
        /// </summary>
        /// <param name="name">Name to remove.</param>
        void ClearCache(string name);

        /// <summary>
        /// Gets bytes of bundle with given name and latest version.
        /// </summary>
        /// <param name="name">Name of the bundle.</param>
        /// <returns>Data with requested bundle or null</returns>
        /// <see cref="CacheData"/>
        CacheData GetBytes(string name);

        /// <summary>
        /// Gets bytes of bundle with given name and version.
        /// </summary>
        /// <param name="name">Name of the bundle.</param>
        /// <param name="version">Version of asset bundle.</param>
        /// <returns>Data with requested bundle or null</returns>
        /// <seealso cref="CacheData"/>
        CacheData GetBytes(string name, int version);

        /// <summary>
        /// Gets latest version of bundle with given name. 
        /// </summary>
        /// <param name="name">Bundle name.</param>
        /// <returns>Version of the bundle or -1 if bundle can't be found.</returns>
        int GetVersion(string name);

        /// <summary>
        /// Store bundle with given name and version
        /// </summary>
        /// <param name="name">Bundle name.</param>
        /// <param name="version">Bundle version.</param>
        /// <param name="data">Bundle data in bytes.</param>
        void SetBytes(string name, int version, byte[] data);
    }
}
