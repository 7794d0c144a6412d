using System;
using Megaget;

// A plug-in for the links of one made-up host: it turns a page link into the host's direct
// address, without going to the network.
class FilesExampleUnrestrictor : IUnrestrictor
{
    const string Host = "http://files.example/";

    public override bool IsEnabled()
    {
        return true;
    }

    public override bool IsValidFor(string uri)
    {
        return uri.StartsWith(Host, StringComparison.OrdinalIgnoreCase);
    }

    public override int Go(Downloader Download, WebClientEx WebClient)
    {
        Download.Url = "http://direct.files.example/get/" + Download.Link.Substring(Host.Length);
        return 0;
    }
}

static class Program
{
    static void Main()
    {
        IUnrestrictor plugin = new FilesExampleUnrestrictor();
        using (var client = new WebClientEx())
        {
            foreach (string link in new[] { "http://files.example/abc123", "http://other.example/xyz" })
            {
                var download = new Downloader { Link = link };
                if (plugin.IsEnabled() && plugin.IsValidFor(link))
                    plugin.Go(download, client);
                Console.WriteLine("{0} -> {1} ({2}, {3})", download.Link, download.Url ?? "(not resolved)", download.Status, download.DownloadState);
            }
        }
    }
}
