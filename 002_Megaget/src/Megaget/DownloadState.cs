/*
 * Download states; Queued is the only value this enum defines.
 */
namespace Megaget
{
    public enum DownloadState
    {
        Queued
    }
}
