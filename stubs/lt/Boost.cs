// Stand-in for the boost types and functions that Module1 uses: the holder of add_torrent_params'
// torrent_info, a date_time value, and boost.system's error categories. Not the maker's code.
namespace boost
{
    /// <summary>Pointer holder for a torrent_info.</summary>
    internal unsafe struct hb { private void* pointer; }

    namespace date_time
    {
        /// <summary>A 64-bit time value.</summary>
        internal struct bj { private long value; }
    }

    namespace system
    {
        /// <summary>An error category: only its identity is used.</summary>
        internal sealed class error_category { }
    }
}

unsafe internal partial class Module1
{
    private static readonly boost.system.error_category genericCategory = new boost.system.error_category();
    private static readonly boost.system.error_category systemCategory = new boost.system.error_category();
    private static readonly boost.system.error_category otherCategory = new boost.system.error_category();

    internal static boost.system.error_category bcg, bcw, bdc, bdj;
    internal static boost.system.error_category bcn, bcl, bcv, bct, bdf;
    internal static boost.system.error_category bcu;

    internal static boost.system.error_category dtm()
    { return genericCategory; }

    internal static boost.system.error_category dtn()
    { return systemCategory; }

    internal static boost.system.error_category dth()
    { return otherCategory; }

    /// <summary>
    /// Hands the torrent_info to the holder, which keeps it from now on.
    /// </summary>
    internal static void ResetTorrentInfoHolder(boost.hb* holder, libtorrent.torrent_info* info)
    { *(libtorrent.torrent_info**)holder = info; }
}
