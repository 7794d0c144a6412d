/*
 * Holds one download's URL, its downloader, output path and status text as public mutable fields,
 * which the constructor fills in.
 */
namespace KFDDFGOCICIJEPHEOJKPKIBNPDJLHGLAOOHJ
{
    internal class DownloadTask
    {
        public DownloadTask(string url, Megaget.Downloader downloader, string outputPath)
        {
            INOPDPDKLIEBGKEKDAKNBFEFNDGIHACHAOBP.PFEMNHIDCLIIDMPEOOICKECELBHPCJDBFJCF.BJLCEBGKCFKBNBKCHDMICBBAKALHGMAIAEHH();
            this.Downloader = downloader;
            this.Url = url;
            this.Status = GLOJJONNGHMCKCONHDACIIBAEAAODNLFFIPF.HLKNLHPGAGJKMNDOFBBKBLNNCHEELBEOKANC.NBPDLLEHALFNMCDIFHOGBBEMPEMOLKENHPJN(4696);
            this.OutputPath = outputPath;
        }

        public string Url;

        public Megaget.Downloader Downloader;

        /// <summary>
        /// The constructor never sets this field, so it stays null until something assigns it.
        /// </summary>
        public object Tag;

        public string OutputPath;

        public string Status;
    }
}
