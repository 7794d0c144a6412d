namespace Megaget
{
    /// <summary>
    /// Base for a plug-in that turns a hoster link into a direct download. Callers can check
    /// IsEnabled and IsValidFor before calling Go, which writes its result onto the supplied
    /// download.
    /// </summary>
    public abstract class IUnrestrictor
    {
        /// <summary>
        /// Checks if the plugin is enabled
        /// </summary>
        /// <returns>Returns true if enabled, false otherwise</returns>
        public abstract bool IsEnabled();

        /// <summary>
        /// Checks if the supplied URI is valid for this site
        /// </summary>
        /// <param name="uri">URI to check</param>
        /// <returns>Returns true if valid, false otherwise</returns>
        public abstract bool IsValidFor(string uri);

        /// <summary>
        /// Resolve the specified URL and apply it to the specified download
        /// </summary>
        /// <param name="Download">Download to apply resolved URL to</param>
        /// <param name="WebClient">Web client instance</param>
        /// <returns>Returns a status code</returns>
        public abstract int Go(Downloader Download, WebClientEx WebClient);
    }
}
