using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace BelleNor {
    public static class ZipHelpers {
        public static async Task<(bool success, Exception error)> CreateEntryFromAnyAsync(string sourceName, string zipFileName) => await Task.Run(async () => {
            await Task.Delay(0);
            try {
                // A directory becomes an archive of its contents, and any other path becomes an
                // archive holding that one file under its bare name. File.Create overwrites an
                // existing zip, whereas CreateFromDirectory throws if the zip exists.
                if (File.GetAttributes(sourceName).HasFlag(FileAttributes.Directory)) {
                    ZipFile.CreateFromDirectory(sourceName, zipFileName);
                } else {
                    using (FileStream zipFile = File.Create(zipFileName))
                    using (ZipArchive archive = new ZipArchive(zipFile, ZipArchiveMode.Create)) {
                        archive.CreateEntryFromFile(sourceName, Path.GetFileName(sourceName));
                    }
                }
                return (true, null);
            } catch (Exception ex) {
                return (false, ex);
            }
        });

        /// <summary>
        /// Failures are returned as the tuple's error instead of being thrown.
        /// </summary>
        public static (bool success, Exception error) Unzip(string zipFileName, string unzipPath) {
            try {
                // The existing target folder is deleted recursively first, so extraction never
                // meets files that are already there.
                if (Directory.Exists(unzipPath)) {
                    Directory.Delete(unzipPath, true);
                }
                ZipFile.ExtractToDirectory(zipFileName, unzipPath);
                return (true, null);
            } catch (Exception ex) {
                return (false, ex);
            }
        }
    }
}
