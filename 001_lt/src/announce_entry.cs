namespace lt {
/// <summary>
/// One tracker of a torrent, read from the engine's native entry.
/// </summary>
public unsafe class announce_entry
    { internal announce_entry(libtorrent.announce_entry* entry)
    { entry_ = entry; }

    private libtorrent.announce_entry* entry_;

    public string url
    { get
        { return Module1.marshal_as((std.dj*)this.entry_); } }

    public string message
    { get
        { return Module1.marshal_as((std.dj*)((byte*)this.entry_ + 48)); } }

    public int scrape_incomplete
    { get
        { return *(int*)((byte*)this.entry_ + 96); } }

    public int scrape_complete
    { get
        { return *(int*)((byte*)this.entry_ + 100); } }

    public byte tier
    { get
        { return *((byte*)this.entry_ + 108); } }

    /// <summary>
    /// The low 7 bits of the byte at +110.
    /// </summary>
    public byte fails
    { get
        { return (byte)(*((byte*)this.entry_ + 110) & 0x7f); } }

    /// <summary>
    /// The top bit of the byte at +110.
    /// </summary>
    public bool updating
    { get
        { return (*((byte*)this.entry_ + 110) & 0x80) != 0; } }

    /// <summary>
    /// True while no failure is counted: the last announce succeeded or none was tried yet.
    /// </summary>
    public bool is_working()
    { return this.fails == 0; }

    internal libtorrent.announce_entry* ptr()
    { return entry_; }
}
}
