namespace lt {
/// <summary>
/// Copies the given native torrent info into a new 296-byte block of its own, freed on Dispose.
/// </summary>
public unsafe class torrent_info : System.IDisposable
    { internal torrent_info(libtorrent.torrent_info* info)
    { libtorrent.torrent_info* created; bool _complete = false;
        libtorrent.torrent_info* allocated = (libtorrent.torrent_info*)Module1.@new(296u);
        try
        { if (allocated != null)
            { created = Module1.CopyTorrentInfo(allocated, info, 0); _complete = true; }
            else
            { created = null;
                _complete = true; } }
        finally
        { if (!_complete)
            { Module1.delete((void*)allocated); } }
        info_ = created; }

    private libtorrent.torrent_info* info_;

    internal libtorrent.torrent_info* ptr()
    { return info_; }

    public void Dispose()
    { if (info_ != null) { Module1.delete((void*)info_); info_ = null; }
        System.GC.SuppressFinalize(this); }
}
}
