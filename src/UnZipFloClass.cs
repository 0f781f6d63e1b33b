using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// zip解压缩到本地目录
/// </summary>
public class UnZipFloClass
{
    /// <summary>
    /// Unpacks every file of the zip under targetDir, keeping its folders. A file that is already
    /// there is overwritten only when forceOverWrite is set or isUnZipFile passes its name (the
    /// entry's path in the zip). Entries that would land outside targetDir are skipped.
    /// Returns false when the zip cannot be read or a file cannot be written.
    /// </summary>
    public bool unZipFile_new(string zipFile, string targetDir, Func<string, bool> isUnZipFile, bool forceOverWrite)
    {
        if (!File.Exists(zipFile))
        {
            MUDebug.LogError("unZipFile_new: no such file " + zipFile);
            return false;
        }

        string baseDir = Path.GetFullPath(targetDir);
        byte[] buffer = new byte[64 * 1024];
        try
        {
            using (ZipInputStream zis = new ZipInputStream(File.OpenRead(zipFile)))
            {
                ZipEntry entry;
                while ((entry = zis.GetNextEntry()) != null)
                {
                    if (!entry.IsFile)
                    {
                        continue;
                    }

                    string name = entry.Name.Replace("\\", "/");
                    string outFile = Path.GetFullPath(Path.Combine(baseDir, name.TrimStart('/')));
                    if (!outFile.StartsWith(baseDir, StringComparison.Ordinal))
                    {
                        MUDebug.LogError("unZipFile_new: skip " + name);
                        continue;
                    }

                    if (File.Exists(outFile) && !forceOverWrite && (isUnZipFile == null || !isUnZipFile(name)))
                    {
                        continue;
                    }

                    string dir = Path.GetDirectoryName(outFile);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    using (FileStream fs = File.Create(outFile))
                    {
                        int count;
                        while ((count = zis.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            fs.Write(buffer, 0, count);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            MUDebug.LogException(ex);
            return false;
        }
        return true;
    }
}
