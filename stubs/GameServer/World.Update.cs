// 游戏服务器的替身(stand-in for the game's servers): 资源更新的下载地址(启动设置version.xml的URL, 由服务器列表
// 网页服务在 /update/ 下回答, UpdateZipManager 读它). 更新包是现做的一个zip: 新版本的version.xml
// (<Version><Resource VerCode="版本"/></Version>, 客户端解压到数据目录后, 下次启动读它知道已是这个版本)
// 和设置(--update)目录里的全部文件.
//   ZIP/ZIPIndex.xml      更新包的清单 <File ID FileSize CRC32 FileName>, ID 是包带来的资源版本(客户端启动时读它, 比数据目录的新就更新)
//   ZIP/ZIPFilesIndex.xml 包里的文件 <File FileName CRC32>
//   index.xml             资源的文件 <File Name CRC32> (校验码与上一张一致的文件才覆盖本地已有的)
//   ZIP/Res版本.zip        更新包
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// 更新包带来的资源版本
        /// </summary>
        public int ResVersion = 1;

        /// <summary>
        /// 更新包里的其余文件所在的目录(没有时只有version.xml)
        /// </summary>
        public string UpdateDir = null;

        /// <summary>
        /// /update/ 下的一页, 不认识的为null
        /// </summary>
        public byte[] UpdateFile(string page)
        {
            SortedDictionary<string, byte[]> files = UpdateFiles();
            string zipName = "Res" + ResVersion + ".zip";
            byte[] zip = Zip(files);
            StringBuilder sb = new StringBuilder();
            if (page == "ZIP/ZIPIndex.xml")
            {
                sb.AppendFormat("<ZIPIndex><File ID=\"{3}\" FileSize=\"{0}\" CRC32=\"{1}\" FileName=\"{2}\"/></ZIPIndex>", zip.Length, Crc(zip), zipName, ResVersion);
            }
            else if (page == "ZIP/ZIPFilesIndex.xml" || page == "index.xml")
            {
                bool zipIndex = page != "index.xml";
                sb.Append(zipIndex ? "<ZIPFilesIndex>" : "<Index>");
                foreach (KeyValuePair<string, byte[]> file in files)
                {
                    sb.AppendFormat("<File {0}=\"{1}\" CRC32=\"{2}\"/>", zipIndex ? "FileName" : "Name", file.Key, Crc(file.Value));
                }
                sb.Append(zipIndex ? "</ZIPFilesIndex>" : "</Index>");
            }
            else if (page == "ZIP/" + zipName)
            {
                return zip;
            }
            else
            {
                return null;
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        /// <summary>
        /// 更新包里的文件: 包里的路径 -> 内容
        /// </summary>
        private SortedDictionary<string, byte[]> UpdateFiles()
        {
            SortedDictionary<string, byte[]> files = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
            if (!string.IsNullOrEmpty(UpdateDir) && Directory.Exists(UpdateDir))
            {
                foreach (string path in Directory.GetFiles(UpdateDir, "*", SearchOption.AllDirectories))
                {
                    files[Path.GetRelativePath(UpdateDir, path).Replace('\\', '/')] = File.ReadAllBytes(path);
                }
            }
            files["version.xml"] = Encoding.UTF8.GetBytes(string.Format("<Version><Resource VerCode=\"{0}\" VerText=\"{0}\"/></Version>", ResVersion));
            return files;
        }

        private static byte[] Zip(SortedDictionary<string, byte[]> files)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipOutputStream zip = new ZipOutputStream(ms))
                {
                    foreach (KeyValuePair<string, byte[]> file in files)
                    {
                        ZipEntry entry = new ZipEntry(file.Key);
                        entry.DateTime = new DateTime(2000, 1, 1);
                        zip.PutNextEntry(entry);
                        zip.Write(file.Value, 0, file.Value.Length);
                        zip.CloseEntry();
                    }
                }
                return ms.ToArray();
            }
        }

        private static string Crc(byte[] bytes)
        {
            Crc32 crc = new Crc32();
            crc.Update(bytes);
            return crc.Value.ToString("x8");
        }
    }
}
