// Stand-in for the native libtorrent engine: its structures, sized as in its 32-bit build, and the
// copy and destroy functions that the lt wrappers call. The engine itself is not rebuilt: these
// copy and hold the native blocks that the wrappers read, and no more. Not the maker's code.
namespace libtorrent
{
    internal unsafe struct add_torrent_params { private fixed byte bytes[328]; }

    internal unsafe struct torrent_info { private fixed byte bytes[296]; }

    internal unsafe struct sha1_hash { private fixed byte bytes[20]; }

    internal unsafe struct announce_entry { private fixed byte bytes[112]; }

    internal struct entry { }
}

unsafe internal partial class Module1
{
    internal static libtorrent.add_torrent_params* CopyAddTorrentParams(libtorrent.add_torrent_params* to, libtorrent.add_torrent_params* from)
    { *to = *from;
        return to; }

    /// <summary>
    /// Destroys the parameters; what the block points at stays the engine's, so nothing is freed.
    /// </summary>
    internal static void DestroyAddTorrentParams(libtorrent.add_torrent_params* @params)
    { }

    internal static libtorrent.torrent_info* CopyTorrentInfo(libtorrent.torrent_info* to, libtorrent.torrent_info* from, int flags)
    { *to = *from;
        return to; }

    internal static libtorrent.announce_entry* duh(libtorrent.announce_entry* to, libtorrent.announce_entry* from)
    { *to = *from;
        return to; }
}
