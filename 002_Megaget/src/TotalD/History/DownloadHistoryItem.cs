/*
 * Records a finished download by copying a downloader's URL, file name, password, size,
 * destination and page URL. The completion time is local time at construction; the parameterless
 * constructor fills empty strings and zero.
 */
using System;

namespace TotalD.History
{
	internal class DownloadHistoryItem
	{
		public DownloadHistoryItem(Megaget.Downloader downloader)
		{
			Url = downloader.Url;
			Filename = downloader.FileName;
			Password = downloader.Password;
			Filesize = downloader.Size;
			// Local clock time taken when this item is built, not a time read from the downloader.
			CompletedTime = DateTime.Now;
			DestinationPath = downloader.GetDestinationPath();
			PageUrl = downloader.PageUrl;
		}

		/// <summary>
		/// Leaves every string empty rather than null and the size at zero.
		/// </summary>
		public DownloadHistoryItem()
		{
			Url = "";
			Filename = "";
			Password = "";
			Filesize = 0uL;
			CompletedTime = DateTime.Now;
			DestinationPath = "";
			PageUrl = "";
		}

		public string Url;

		public string Filename;

		public string Password;

		public ulong Filesize;

		public DateTime CompletedTime;

		public string DestinationPath;

		public string PageUrl;
	}
}
