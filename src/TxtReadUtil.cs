using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// 读取外部 (persistentDataPath 下) 的 CSV 表格文件, 按行拆开.
/// </summary>
public class TxtReadUtil
{
    /// <summary>
    /// 读取 CSV 文件, 返回去掉空行后的各行; 文件不存在时返回 null
    /// </summary>
    public static string[] ReadExternalCSVFilePathBySplit(string filePath)
    {
        if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
        {
            return null;
        }
        string content = File.ReadAllText(filePath, Encoding.UTF8);
        string[] lines = content.Split('\n');
        List<string> result = new List<string>(lines.Length);
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Trim().Length == 0)
            {
                continue;
            }
            result.Add(line);
        }
        return result.ToArray();
    }
}
