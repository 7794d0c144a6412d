using System;
using System.Collections.Generic;

namespace Megaget
{
    public class LinkInfo
    {
        public string Link;                                             // Full link as added
        public Protocol.LinkStatus Status;                              // Whether it's been checked for availability
        public ulong Size;                                              // Filesize
        public string FileName;                                         // Filename
        public string Type;                                             // File type
        public DownloadState DownloadState;                             // Download state
        public string LoadedPath;                                       // Path of file if downloaded
        public string Password;                                         // Password for link (if any)
        public string PageUrl;                                          // The parent page url
        public int Priority;                                            // Priority
        public string Category;                                         // Category name
        public bool UrlProtected;                                       // Whether current URL is a protected link
        /// <summary>
        /// Neither date is set by the constructor, so both read DateTime.MinValue until assigned.
        /// </summary>
        public DateTime CompletedDate;                                  // When downloaded
        public DateTime AddedDate;                                      // When added
        /// <summary>
        /// Not created by the constructor and null until assigned, so create it before adding
        /// entries.
        /// </summary>
        public Dictionary<string, object> ExtendedProperties;           // Other properties
    
        /// <summary>
        /// Only these fields get defaults: Status NOTCHECKED, Priority 30, state Queued, and
        /// PageUrl an empty string rather than null. Link, FileName, Type, LoadedPath, Password and
        /// Category stay null, and Size stays 0.
        /// </summary>
        public LinkInfo()
        {
            Status = Protocol.LinkStatus.NOTCHECKED;
            Priority = 30;
            UrlProtected = false;
            DownloadState = DownloadState.Queued;
            PageUrl = "";
        }
    }
}
