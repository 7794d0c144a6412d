using System.Net;

namespace Megaget
{
    /// <summary>
    /// The web client that unrestrictors resolve links with.
    /// </summary>
    public class WebClientEx : WebClient
    {
    }
}
