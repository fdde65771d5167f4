/*
 * Tests that zipping a folder or a single file and then unzipping works, and that the log rolls
 * over. The constructor runs before each test: it makes a fresh temp folder the current directory
 * and fills it with src/a.txt and src/sub/b.txt. Dispose restores the original directory and
 * deletes that folder. Every path is relative, so each test reads and writes only inside its temp
 * folder. Failures are expected to come back as a false flag with the exception, not as a throw.
 */
using System.IO.Compression;
using Xunit;

namespace BelleNor.Tests {
    // One class, so xunit runs these one at a time: Log and Unzip use the process's current directory.
    public class BelleNorTests : IDisposable {
        readonly string home = Directory.GetCurrentDirectory();
        /// <summary>
        /// xunit builds a new instance for each test, so each test gets its own empty temp folder.
        /// </summary>
        readonly string temp = Directory.CreateTempSubdirectory().FullName;

        public BelleNorTests() {
            Directory.SetCurrentDirectory(temp);
            Directory.CreateDirectory("src/sub");
            File.WriteAllText("src/a.txt", "A");
            File.WriteAllText("src/sub/b.txt", "B");
        }

        public void Dispose() {
            Directory.SetCurrentDirectory(home);
            Directory.Delete(temp, true);
        }

        [Fact]
        public async Task FolderZippedThenUnzippedGivesBackItsFiles() {
            Assert.True((await ZipHelpers.CreateEntryFromAnyAsync("src", "backup.zip")).success);
            Assert.True(ZipHelpers.Unzip("backup.zip", "out").success);
            Assert.Equal("A", File.ReadAllText("out/a.txt"));
            Assert.Equal("B", File.ReadAllText("out/sub/b.txt"));
        }

        [Fact]
        public async Task FileZipsToOneEntryNamedAsTheFile() {
            Assert.True((await ZipHelpers.CreateEntryFromAnyAsync("src/a.txt", "a.zip")).success);
            using ZipArchive zip = ZipFile.OpenRead("a.zip");
            // A single-file source must give exactly one entry, named as the file with no folder
            // prefix.
            Assert.Equal("a.txt", Assert.Single(zip.Entries).FullName);
        }

        [Fact]
        public async Task MissingSourceOrZipGivesTheErrorWithoutThrowing() {
            var zipped = await ZipHelpers.CreateEntryFromAnyAsync("none", "none.zip");
            Assert.False(zipped.success);
            // A missing source must come back as FileNotFoundException inside the result tuple.
            Assert.IsType<FileNotFoundException>(zipped.error);
            var unzipped = ZipHelpers.Unzip("none.zip", "out");
            Assert.False(unzipped.success);
            Assert.IsType<FileNotFoundException>(unzipped.error);
        }

        [Fact]
        public async Task UnzipReplacesTheTargetFolderOnly() {
            await ZipHelpers.CreateEntryFromAnyAsync("src", "backup.zip");
            Directory.CreateDirectory("backup");
            Directory.CreateDirectory("out");
            File.WriteAllText("out/old.txt", "old");
            File.WriteAllText("out/a.txt", "old");
            Assert.True(ZipHelpers.Unzip("backup.zip", "out").success);
            // If old.txt is gone, the target folder was cleared before extracting, not merged
            // into.
            Assert.False(File.Exists("out/old.txt"));
            Assert.Equal("A", File.ReadAllText("out/a.txt"));
            Assert.True(Directory.Exists("backup"));
        }

        [Fact]
        public void LogWritesThenMovesToYesterdaysArchiveThenAppends() {
            DateTime d = DateTime.Now.AddDays(-1);
            // The archive name uses yesterday's day, month and year as plain unpadded numbers.
            string log = ".\\log\\belleNor.log", archive = $".\\log\\belleNor--{d.Day}-{d.Month}-{d.Year}.log";
            Log.Upis_u_log("one", "ana");
            string first = Assert.Single(File.ReadAllLines(log));
            Assert.EndsWith(" ana one", first);
            // Dropping the 8 characters of " ana one" must leave a text that parses as a date and
            // time.
            Assert.True(DateTime.TryParse(first[..^8], out _));
            Log.Upis_u_log("two", "ana");
            Log.Upis_u_log("three", "ana");
            // After later writes, the first line must have moved to the archive, leaving only the
            // two newer lines in the log.
            Assert.Equal(first, Assert.Single(File.ReadAllLines(archive)));
            string[] lines = File.ReadAllLines(log);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" ana two", lines[0]);
            Assert.EndsWith(" ana three", lines[1]);
        }
    }
}
