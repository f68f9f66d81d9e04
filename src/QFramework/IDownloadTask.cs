/*
 * A download task exposes its URL, MD5, temporary, local and decompress paths, a need-download
 * flag and two hooks; the delegates carry a begin length, error text, progress and finish counts.
 */
namespace QFramework
{
    public interface IDownloadTask
    {
        string DecompressPath { get; }
        string LocalResPath { get; }
        string TmpFilePath { get; }
        bool NeedDownload { get; }
        string Url { get; }
        string Md5 { get; }

        void DeleteOldResFile();
        void OnDownloadFinish();
    }

    public delegate void OnDownloadBegin(int totalLength);
    public delegate void OnDownloadError(string errorMsg);
    public delegate void OnDownloadFinished(string fileName, int download, int totalFileLenght);
    public delegate void OnDownloadProgress(int download, int totalFileLenght);
}
