/*
 * Writes text to a file named name inside path, creating the folder first when it is missing and
 * replacing any existing file.
 */
using System.IO;

/// <summary>
/// 文件工具
/// </summary>
public class FileUtil
{
    /// <summary>
    /// 文件夹不存在时先创建，再写入文件
    /// </summary>
    public static void CreateFile(string path, string name, string info)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        File.WriteAllText(Path.Combine(path, name), info);
    }
}
