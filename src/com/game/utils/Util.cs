/*
 * Extracts a zip archive from a stream into a directory tree.
 */
using System.IO;
using System.IO.Compression;

namespace com.game.utils
{
    public class Util
    {
        /// <summary>
        /// 把zip流解压到目录（覆盖已有文件），完成后关闭流
        /// </summary>
        public static void DecompressToDirectory(Stream stream, string directory)
        {
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string path = Path.Combine(directory, entry.FullName);
                    // Parent folders are made before the directory test, so even an empty folder
                    // entry appears on disk.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    // Directory entries have an empty Name because their full name ends in a
                    // slash, and they have no data to copy.
                    if (entry.Name == string.Empty)
                    {
                        continue;
                    }
                    using (Stream input = entry.Open())
                    using (FileStream output = File.Create(path))
                    {
                        input.CopyTo(output);
                    }
                }
            }
        }
    }
}
