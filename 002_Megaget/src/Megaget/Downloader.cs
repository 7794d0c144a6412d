namespace Megaget
{
    /// <summary>
    /// A link to download: what LinkInfo holds, plus the address it is downloaded from.
    /// </summary>
    public class Downloader : LinkInfo
    {
        public string Url;                                              // Address downloaded from

        /// <summary>
        /// The path that the file is saved to.
        /// </summary>
        public string GetDestinationPath()
        {
            return LoadedPath;
        }
    }
}
