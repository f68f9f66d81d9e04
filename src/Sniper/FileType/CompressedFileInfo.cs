using UnityEngine;

namespace Sniper.FileType
{
    /// <summary>
    /// 一个要下载的压缩资源 (下载列表中的一项): 本地保存路径, MD5, 大小, 下载优先级.
    /// </summary>
    public class CompressedFileInfo
    {
        public const string Folder = "Rs";

        public string Name;
        public string LocalPath;
        public string MD5;
        public long Size;
        public int Priority;

        public CompressedFileInfo(string name, string md5, long size, int priority)
        {
            Name = name;
            MD5 = md5;
            Size = size;
            Priority = priority;
            LocalPath = Application.persistentDataPath + "/" + Folder + "/" + name;
        }

        /// <summary>
        /// 压缩包解压后的路径 (去掉 .zip)
        /// </summary>
        public static string GetDecompressPath(string folder, string zipRsName)
        {
            string name = zipRsName.EndsWith(".zip") ? zipRsName.Substring(0, zipRsName.Length - 4) : zipRsName;
            return Application.persistentDataPath + "/" + folder + "/" + name;
        }
    }

    /// <summary>
    /// 压缩的贴图资源 (名字以 __tex.zip 结尾)
    /// </summary>
    public class TextureFileInfo
    {
        public const string Folder = "Texture";

        public static string GetDecompressPath(string zipRsName)
        {
            return CompressedFileInfo.GetDecompressPath(Folder, zipRsName);
        }
    }

    /// <summary>
    /// 压缩的预制体资源 (名字以 __pfb.zip 结尾)
    /// </summary>
    public class PrefabFileInfo
    {
        public const string Folder = "Prefab";

        public static string GetDecompressPath(string zipRsName)
        {
            return CompressedFileInfo.GetDecompressPath(Folder, zipRsName);
        }
    }
}
