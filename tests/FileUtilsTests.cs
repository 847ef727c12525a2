/*
 * Checks how FileUtils reads and writes files in the Application.RootPath sandbox and how it picks
 * among copies in the sandbox, a Phone or skin folder, and the test's base directory, which stands
 * as the app bundle. Files written here persist between tests, so each test uses its own names or
 * deletes what would get in the way. The image tests set the static Application.Skin and reset it
 * to null in finally.
 */
using System;
using System.IO;
using System.Text;
using Shared;
using Shared.IO;
using Xunit;

namespace App.Tests
{
    public class FileUtilsTests
    {
        /// <summary>
        /// Creates any folders in the name, such as Phone in "Phone/logo.png", and returns the full
        /// path so a test can delete the copy later.
        /// </summary>
        static string inBundle(string name, string text)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void WritesReadsAndDeletesInTheSandbox()
        {
            // The name's surrounding spaces are trimmed, so the file is read back as "notes.txt";
            // ReadStringList then splits "one\ntwo" into two lines.
            Assert.True(FileUtils.WriteFileByBytes(" notes.txt ", Encoding.UTF8.GetBytes("one\ntwo")));
            Assert.Equal("one\ntwo", Encoding.UTF8.GetString(FileUtils.ReadFile("notes.txt")));
            Assert.Equal(new[] { "one", "two" }, FileUtils.ReadStringList("notes.txt", Encoding.UTF8));

            // The whole stream is copied: 10000 zero bytes come back, and the relative name lands
            // under RootPath.
            Assert.True(FileUtils.WriteFileByInputStream("copy.txt", new MemoryStream(new byte[10000])));
            using (Stream stream = FileUtils.GetStreamFromResource(Path.Combine(Application.RootPath, "copy.txt")))
            {
                Assert.Equal(10000, stream.Length);
            }

            FileUtils.DeleteFile(Path.Combine(Application.RootPath, "notes.txt"));
            // A missing file reads as an empty array and an empty list, not null or an exception.
            Assert.Empty(FileUtils.ReadFile("notes.txt"));
            Assert.Empty(FileUtils.ReadStringList("notes.txt", Encoding.UTF8));
        }

        [Fact]
        public void RefusesBlankNamesAndFailedWrites()
        {
            // A blank or null name and null bytes give false instead of throwing, while DeleteFile
            // lets a missing folder's exception through.
            Assert.False(FileUtils.WriteFileByBytes("  ", new byte[1]));
            Assert.False(FileUtils.WriteFileByInputStream(null, new MemoryStream()));
            Assert.False(FileUtils.WriteFileByBytes("null.txt", null));
            Assert.Throws<DirectoryNotFoundException>(() => FileUtils.DeleteFile(Path.Combine(Application.RootPath, "no-folder", "x")));
        }

        [Fact]
        public void ReadFileTakesTheBundleFirst()
        {
            string bundled = inBundle("order.txt", "bundle");
            FileUtils.WriteFileByBytes("order.txt", Encoding.UTF8.GetBytes("sandbox"));
            // The bundle copy wins over the sandbox one; once deleted, the sandbox copy is read,
            // and a full path is read as given.
            Assert.Equal("bundle", Encoding.UTF8.GetString(FileUtils.ReadFile("order.txt")));
            File.Delete(bundled);
            Assert.Equal("sandbox", Encoding.UTF8.GetString(FileUtils.ReadFile("order.txt")));
            string given = Path.Combine(Application.RootPath, "given.txt");
            File.WriteAllText(given, "given");
            Assert.Equal("given", Encoding.UTF8.GetString(FileUtils.ReadFile(given)));
        }

        [Fact]
        public void ImagesComeFromTheSandboxSkinOrBundle()
        {
            string root = Application.RootPath;
            // A null name and an image found nowhere both give "", and reading it gives an empty
            // array.
            Assert.Equal("", FileUtils.GetImageFilePath(null));
            Assert.Equal("", FileUtils.GetImageFilePath("logo.png"));
            Assert.Empty(FileUtils.ReadImage1("logo.png"));

            string bundled = inBundle("Phone/logo.png", "bundle");
            Assert.Equal(bundled, FileUtils.GetImageFilePath("logo.png"));
            Assert.Equal("bundle", Encoding.UTF8.GetString(FileUtils.ReadImage1("logo.png")));

            Directory.CreateDirectory(Path.Combine(root, "Phone"));
            File.WriteAllText(Path.Combine(root, "Phone", "logo.png"), "phone");
            // A sandbox Phone copy takes precedence over the bundle's for the path.
            Assert.Equal(Path.Combine(root, "Phone/logo.png"), FileUtils.GetImageFilePath("logo.png"));

            Application.Skin = "Dark";
            try
            {
                // With a skin set, neither the Phone folders nor the bundle count, so the path
                // stays "" until a Dark copy exists.
                Assert.Equal("", FileUtils.GetImageFilePath("logo.png"));
                Directory.CreateDirectory(Path.Combine(root, "Dark"));
                File.WriteAllText(Path.Combine(root, "Dark", "logo.png"), "dark");
                Assert.Equal(Path.Combine(root, "Dark/logo.png"), FileUtils.GetImageFilePath("logo.png"));
            }
            finally
            {
                Application.Skin = null;
            }

            File.WriteAllText(Path.Combine(root, "logo.png"), "root");
            Assert.Equal(Path.Combine(root, "logo.png"), FileUtils.GetImageFilePath("logo.png"));
            // The root copy now wins for the path, yet reading still prefers the bundle copy until
            // it is deleted.
            Assert.Equal("bundle", Encoding.UTF8.GetString(FileUtils.ReadImage1("logo.png")));
            File.Delete(bundled);
            Assert.Equal("root", Encoding.UTF8.GetString(FileUtils.ReadImage1("logo.png")));
            // A full path that exists comes back unchanged.
            Assert.Equal(Path.Combine(root, "logo.png"), FileUtils.GetImageFilePath(Path.Combine(root, "logo.png")));
        }
    }
}
