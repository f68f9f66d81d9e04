using UnityEngine;

namespace Sniper.FileType
{
    /// <summary>
    /// 一个配置表文件: 表名和它在 persistentDataPath 下的本地路径 (Config/表名.csv).
    /// </summary>
    public class ConfigFileInfo
    {
        public const string Folder = "Config";
        public const string Extension = ".csv";

        public string Name;
        public string LocalPath;

        public ConfigFileInfo(string name)
        {
            Name = name;
            LocalPath = GetLocalPath(name);
        }

        public static string LocalFolder
        {
            get { return Application.persistentDataPath + "/" + Folder; }
        }

        public static string GetLocalPath(string name)
        {
            return LocalFolder + "/" + name + Extension;
        }
    }
}
