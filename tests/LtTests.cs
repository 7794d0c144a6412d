/*
 * Builds native blocks in the engine's layout by hand and checks the lt wrappers and the module's
 * exit lists against them. WriteString lays out 32-bit std::string values that the params test
 * reads back through name and save_path. That test then checks flags, the copied info hash and the
 * torrent_info handover. The exit-list test registers functions on the app-domain list and runs
 * it, then expects DomainUnload to run the process list once and drop the lock object. Both tests
 * share the Module1 globals, so the exit-list test relies on the module having started already.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class LtTests
{
    /// <summary>
    /// Writes a 32-bit MSVC std::string at the given place, as the engine lays one out: under 16
    /// characters inline, else on a heap block that the caller frees.
    /// </summary>
    internal static byte* WriteString(byte* at, string text)
    {
        // With "ubuntu.iso" (10 characters) the text is written into the 16-byte buffer itself;
        // "/downloads/some/folder" (22) needs a heap block.
        byte* data = at;
        byte* heap = null;
        if (text.Length >= 16)
        {
            // One zeroed byte more than the text, so the copy ends with a zero byte; the block's
            // pointer goes at the start of the buffer.
            heap = (byte*)NativeMemory.AllocZeroed((nuint)text.Length + 1);
            *(byte**)at = heap;
            data = heap;
        }
        // Each char is narrowed to its low byte, so only single-byte characters come back
        // unchanged.
        for (int i = 0; i < text.Length; i++) data[i] = (byte)text[i];
        *(int*)(at + 16) = text.Length;
        *(int*)(at + 20) = Math.Max(15, text.Length);
        // Null when the text stayed inline, so the caller frees a block only for long strings.
        return heap;
    }

    [Fact]
    public void AddTorrentParamsReadsTheEngineBlock()
    {
        // The zeroed block leaves the torrent_info holder at +4 empty. Name sits at +48, save_path
        // at +72, flags at +272 and the 20-byte hash at +280.
        byte* block = (byte*)NativeMemory.AllocZeroed(328);
        byte* heap = WriteString(block + 72, "/downloads/some/folder");
        WriteString(block + 48, "ubuntu.iso");
        for (int i = 0; i < 20; i++) block[280 + i] = (byte)(i + 1);
        *(long*)(block + 272) = 0x1_0000_0005L;
        byte* engineInfo = (byte*)NativeMemory.AllocZeroed(296);
        engineInfo[0] = 42;

        var p = new lt.add_torrent_params((libtorrent.add_torrent_params*)block);
        Assert.Equal("ubuntu.iso", p.name);
        Assert.Equal("/downloads/some/folder", p.save_path);
        // Of 0x1_0000_0005 the getter yields the low 32 bits, 5, while writing -1 must fill all
        // eight bytes.
        Assert.Equal(5, p.flags);
        p.flags = -1;
        Assert.Equal(-1L, *(long*)((byte*)p.ptr() + 272));

        using (lt.sha1_hash hash = p.info_hash)
        {
            // info_hash must be a copy in its own block, equal byte for byte.
            Assert.NotEqual((IntPtr)((byte*)p.ptr() + 280), (IntPtr)hash.ptr());
            Assert.Equal(new ReadOnlySpan<byte>(block + 280, 20).ToArray(), new ReadOnlySpan<byte>(hash.ptr(), 20).ToArray());
        }

        Assert.Null(p.ti);
        // The wrapper is disposed right after the assignment, so the holder must keep its own
        // copy: a separate block from the one a later read returns, with the same first byte.
        using (var info = new lt.torrent_info((libtorrent.torrent_info*)engineInfo))
            p.ti = info;
        lt.torrent_info read = p.ti;
        Assert.NotEqual((IntPtr)(*(void**)((byte*)p.ptr() + 4)), (IntPtr)read.ptr());
        Assert.Equal(42, *(byte*)read.ptr());

        // The test frees the holder's copy itself, then the read wrapper, the params and its own
        // blocks.
        NativeMemory.Free(*(void**)((byte*)p.ptr() + 4));
        read.Dispose();
        p.Dispose();
        NativeMemory.Free(engineInfo);
        NativeMemory.Free(heap);
        NativeMemory.Free(block);
    }

    /// <summary>
    /// Records the order in which exit functions run; the functions are static because they are
    /// taken as function pointers.
    /// </summary>
    static readonly List<string> calls = new List<string>();

    static void First() { calls.Add("first"); }

    static void Later() { calls.Add("later"); }

    static void AtProcessExit() { calls.Add("process"); }

    /// <summary>
    /// Pins the app-domain list's three globals and passes their addresses; the test expects 0 when
    /// accepted and -1 when refused.
    /// </summary>
    static int RegisterForAppDomain(delegate*<void> func)
    {
        fixed (uint* size = &Module1.__exit_list_size_app_domain)
        fixed (delegate*<void>** end = &Module1.__onexitend_app_domain)
        fixed (delegate*<void>** begin = &Module1.__onexitbegin_app_domain)
            return Module1._atexit_helper(func, size, end, begin);
    }

    [Fact]
    public void LoadingLtStartsTheModuleAndDomainUnloadRunsItOnce()
    {
        // Module start has already run: the lock object exists and both lists have room for 32
        // entries.
        Assert.NotNull(Module1.GetLockObject());
        Assert.Equal(32u, Module1.__exit_list_size);
        Assert.Equal(32u, Module1.__exit_list_size_app_domain);

        Assert.Equal(-1, RegisterForAppDomain(null));
        Assert.Equal(0, RegisterForAppDomain(&First));
        // Together with First that makes 33 entries, one more than the first capacity, so the list
        // must grow.
        for (int i = 0; i < 32; i++) Assert.Equal(0, RegisterForAppDomain(&Later));
        Assert.True(Module1.__exit_list_size_app_domain > 32u);

        // The last entry registered runs first: 32 "later" calls, then "first".
        Module1._app_exit_callback();
        Assert.Equal(33, calls.Count);
        Assert.Equal("later", calls[0]);
        Assert.Equal("first", calls[32]);

        fixed (uint* size = &Module1.__exit_list_size)
        fixed (delegate*<void>** end = &Module1.__onexitend_m)
        fixed (delegate*<void>** begin = &Module1.__onexitbegin_m)
            Assert.Equal(0, Module1._atexit_helper(&AtProcessExit, size, end, begin));
        // The second DomainUnload must run nothing more, and afterwards the app-domain list
        // refuses new entries.
        calls.Clear();
        Module1.DomainUnload(null, EventArgs.Empty);
        Module1.DomainUnload(null, EventArgs.Empty);
        Assert.Equal(new[] { "process" }, calls);
        Assert.Null(Module1.GetLockObject());
        Assert.Equal(-1, RegisterForAppDomain(&First));
    }
}
