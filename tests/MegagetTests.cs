/*
 * Checks view-side types against the data they come from. The tracker test writes an
 * announce_entry block in engine layout and builds a TrackerInfo row from it. It then changes the
 * block in place and expects Update to notify only the properties that changed. The download test
 * fills a Downloader, checks its defaults, and checks what a DownloadTask and a
 * DownloadHistoryItem take from it.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bitdownloader.ViewModels.Settings;
using Megaget;
using TotalD.History;
using Xunit;

public unsafe class MegagetTests
{
    [Fact]
    public void TrackerRowShowsTheEntryAndNotifiesWhatChanged()
    {
        byte* block = (byte*)NativeMemory.AllocZeroed(112);
        byte* heap = LtTests.WriteString(block, "http://tracker.example.org:6969/announce");
        LtTests.WriteString(block + 48, "ok");
        *(int*)(block + 96) = 3;
        *(int*)(block + 100) = 7;
        block[108] = 2;
        // Top bit set with a failure count of 0: updating, and still working.
        block[110] = 0x80;
        var entry = new lt.announce_entry((libtorrent.announce_entry*)block);
        Assert.True(entry.updating);
        Assert.True(entry.is_working());

        // Id shows the tier, and Peers writes scrape_complete (7) before scrape_incomplete (3),
        // giving "73".
        var row = new TrackerInfo(entry);
        Assert.Equal("http://tracker.example.org:6969/announce", row.Url);
        Assert.Equal("ok", row.Message);
        Assert.Equal("2", row.Id);
        Assert.Equal("73", row.Peers);
        Assert.Equal("", row.Status);

        var changed = new List<string>();
        row.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
        // "timed out" has 9 characters, so it overwrites the inline buffer; 0x03 clears updating
        // and counts three failures.
        LtTests.WriteString(block + 48, "timed out");
        *(int*)(block + 100) = 9;
        block[110] = 0x03;
        Assert.Equal(3, entry.fails);
        Assert.False(entry.updating);
        Assert.False(entry.is_working());
        // Only Message and Peers changed, and their events must come in that order.
        row.Update(entry);
        Assert.Equal(new[] { "Message", "Peers" }, changed);
        Assert.Equal("93", row.Peers);

        // Only the 40-character url needed a heap block; "ok" stayed inline.
        NativeMemory.Free(heap);
        NativeMemory.Free(block);
    }

    [Fact]
    public void QueuedDownloadAndItsHistory()
    {
        var downloader = new Downloader { Link = "http://host.example/file", Url = "http://cdn.example/file.zip", FileName = "file.zip", Password = "pw", Size = 1234, LoadedPath = "/downloads/file.zip" };
        Assert.Equal(Protocol.LinkStatus.NOTCHECKED, downloader.Status);
        Assert.Equal(30, downloader.Priority);
        Assert.Equal(DownloadState.Queued, downloader.DownloadState);
        Assert.Equal("", downloader.PageUrl);
        downloader.PageUrl = "http://host.example/page";

        // The task keeps the resolved Url, the same Downloader instance and the output folder.
        var task = new KFDDFGOCICIJEPHEOJKPKIBNPDJLHGLAOOHJ.DownloadTask(downloader.Url, downloader, "/downloads");
        Assert.Equal("http://cdn.example/file.zip", task.Url);
        Assert.Same(downloader, task.Downloader);
        Assert.Equal("/downloads", task.OutputPath);

        // The history item takes Url rather than Link, and DestinationPath from LoadedPath.
        var item = new DownloadHistoryItem(downloader);
        Assert.Equal("http://cdn.example/file.zip", item.Url);
        Assert.Equal("file.zip", item.Filename);
        Assert.Equal("pw", item.Password);
        Assert.Equal(1234uL, item.Filesize);
        Assert.Equal("http://host.example/page", item.PageUrl);
        Assert.Equal("/downloads/file.zip", item.DestinationPath);

        // The parameterless item has empty strings, not nulls, in all five text fields.
        var empty = new DownloadHistoryItem();
        Assert.Equal(new[] { "", "", "", "", "" }, new[] { empty.Url, empty.Filename, empty.Password, empty.DestinationPath, empty.PageUrl });
    }
}
