// Stand-in for the obfuscator's runtime, which hides the code's strings: its start call, and its
// string table lookup. It decodes nothing and holds no text: every id reads as an empty string.
namespace INOPDPDKLIEBGKEKDAKNBFEFNDGIHACHAOBP
{
    internal static class PFEMNHIDCLIIDMPEOOICKECELBHPCJDBFJCF
    {
        internal static void BJLCEBGKCFKBNBKCHDMICBBAKALHGMAIAEHH()
        {
        }
    }
}

namespace GLOJJONNGHMCKCONHDACIIBAEAAODNLFFIPF
{
    internal static class HLKNLHPGAGJKMNDOFBBKBLNNCHEELBEOKANC
    {
        internal static string NBPDLLEHALFNMCDIFHOGBBEMPEMOLKENHPJN(int id)
        {
            return "";
        }
    }
}
