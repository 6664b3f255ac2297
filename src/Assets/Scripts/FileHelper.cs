/*
 * Wraps directory and file operations so that each one is skipped when the target is already in
 * the requested state; DeleteFoler removes a folder together with everything inside it.
 */
using System.IO;

/// <summary>
/// 文件与文件夹操作
/// </summary>
public static class FileHelper
{
    public static void CreateFoler(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    public static void DeleteFile(string filename)
    {
        if (File.Exists(filename))
        {
            File.Delete(filename);
        }
    }

    public static void DeleteFoler(string path)
    {
        if (Directory.Exists(path))
        {
            Directory.Delete(path, true);
        }
    }
}
