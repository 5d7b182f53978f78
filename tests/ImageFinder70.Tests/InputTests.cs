/*
 * Exercises the input readers that turn a folder, a folder tree, a text list, a tab separated
 * segment list or a database query into image paths with matching ID, name, path and x, y, w, h
 * arrays. It also tests the video reader that splits a clip into frame images. Each test builds
 * its files in a fresh folder, creates an Input70 over a throwaway RichTextBox, then checks the
 * returned paths and the getters, which reflect the last list read. Dispose removes the folder,
 * and each list reader is expected to return null on a missing or unusable source.
 */
using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Peldador.TransApplet70.Input70;
using Peldador.TransApplet70.VideoInput70;

namespace ImageFinder70.Tests
{
    public class InputTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own folder and tests
        /// never share files.
        /// </summary>
        readonly string dir;
        /// <summary>
        /// Used to build the expected folder part, since getPath reports a folder with a trailing
        /// separator.
        /// </summary>
        readonly char sep = Path.DirectorySeparatorChar;

        public InputTests()
        {
            dir = StartTests.NewDir("InputTests_");
        }

        public void Dispose()
        {
            // Any failure to delete is swallowed, so cleanup can never fail a test that passed.
            try { Directory.Delete(dir, true); } catch { }
        }

        /// <summary>
        /// Writes a 40 x 30 JPEG into folder and returns its full path for comparison with reader
        /// output. The folder and any parents are created first.
        /// </summary>
        string Image(string folder, string name)
        {
            Directory.CreateDirectory(folder);
            string p = Path.Combine(folder, name);
            using (Bitmap b = StartTests.Draw(40, 30, new Rectangle(0, 0, 10, 10)))
                b.Save(p, ImageFormat.Jpeg);
            return p;
        }

        [Fact]
        public void DirListsTheImagesOfAFolder()
        {
            // b is written before a, so the expected order a, b shows the listing is not in
            // creation order.
            string b = Image(dir, "b.jpg");
            string a = Image(dir, "a.jpg");
            // A text file and an image in a subfolder, neither of which the plain folder listing
            // may return.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "x");
            Image(Path.Combine(dir, "sub"), "c.jpg");

            Input70 input = new Input70(new RichTextBox());
            string[] list = input.getDirList(dir);
            Assert.Equal(new[] { a, b }, list);
            // IDs are the file names without extension, while names keep the extension.
            Assert.Equal(new[] { "a", "b" }, input.getID());
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, input.getName());
            // the path and the name join to the image again
            Assert.Equal(dir + sep, input.getPath()[0]);
            Assert.Equal(a, input.getPath()[0] + input.getName()[0]);
            // A folder listing has no segment, and the width is expected as the string "0".
            Assert.Equal("0", input.getW()[1]);

            // A folder that does not exist gives null, not an empty array.
            Assert.Null(input.getDirList(Path.Combine(dir, "missing")));
        }

        [Fact]
        public void SubDirListsTheImagesOfAFolderTree()
        {
            string a = Image(dir, "a.jpg");
            string c = Image(Path.Combine(dir, "sub"), "c.jpg");
            // A PNG two levels down, so the tree listing must take another format and go past the
            // first subfolder.
            string d = Image(Path.Combine(dir, "sub", "deeper"), "d.png");

            Input70 input = new Input70(new RichTextBox());
            // Expected order a, c, d: the top folder first, then each deeper subfolder.
            Assert.Equal(new[] { a, c, d }, input.getSubDirList(dir));
            Assert.Equal(new[] { "a", "c", "d" }, input.getID());
            Assert.Equal(3, input.getLongSearchDirList().Length);
            // Right after the list is read, the next image is expected to be c, the entry after a.
            Assert.Equal(c, input.getNextImageLongDir());
            Assert.Null(input.getSubDirList(Path.Combine(dir, "missing")));
        }

        [Fact]
        public void FileListReadsBlocksWithLfOrCrlfEnds()
        {
            string a = Image(dir, "a.jpg");
            string b = Image(dir, "b.jpg");
            string c = Image(dir, "c.jpg");
            // leading blank line, a CRLF block, two blank lines, a LF block whose last line has no end
            string list = Path.Combine(dir, "list.txt");
            File.WriteAllText(list, "\r\n" + a + "\r\n" + b + "\r\n\r\n\n" + c + "\n" + a);

            Input70 input = new Input70(new RichTextBox());
            // Blank lines only separate blocks, and the entries are flattened in order, so a is
            // kept twice.
            Assert.Equal(new[] { a, b, c, a }, input.getFileList(list));
            // Two blocks, one per group of lines between blank lines, whatever line ending each
            // uses.
            Assert.Equal(2, input.getFileInputList().Length);
            Assert.Equal(new[] { "a", "b", "c", "a" }, input.getID());
            // As with the tree listing, the next image after reading is the second entry, b.
            Assert.Equal(b, input.getNextImageFile());

            // entries starting with ".\" (Windows) or "./" are made absolute with the current folder
            File.WriteAllText(list, ".\\x.jpg\n./y.jpg\n");
            // The expected paths come from the current folder at test time, so the check holds
            // wherever the tests run.
            string cd = Directory.GetCurrentDirectory();
            // x.jpg and y.jpg are never created, so a plain list does not check that its files
            // exist.
            Assert.Equal(new[] { Path.Combine(cd, "x.jpg"), Path.Combine(cd, "y.jpg") }, input.getFileList(list));

            Assert.Null(input.getFileList(Path.Combine(dir, "missing.txt")));
            // A null list path also yields null rather than an exception.
            Assert.Null(input.getFileList(null));
            // Lines holding only whitespace count as blank, so a list with no entries gives null.
            File.WriteAllText(list, "\n \n");
            Assert.Null(input.getFileList(list));
        }

        [Fact]
        public void FileSegmentListReadsPathIdXywh()
        {
            string a = Image(dir, "a.jpg");
            string b = Image(dir, "b.jpg");
            string seg = Path.Combine(dir, "seg.txt");
            // Fields are tab separated in the order path, ID, x, y, w, h. The blank CRLF line and
            // the LF ending show both line ends are read.
            File.WriteAllText(seg, a + "\tk1\t1\t2\t30\t20\r\n\r\n" + b + "\tk2\t5\t6\t7\t8\n");

            Input70 input = new Input70(new RichTextBox());
            Assert.Equal(new[] { a, b }, input.getFileSegmentList(seg));
            Assert.Equal(new[] { "k1", "k2" }, input.getID());
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, input.getName());
            // The path keeps its trailing separator, as in the folder listing.
            Assert.Equal(new[] { dir + sep, dir + sep }, input.getPath());
            // Coordinates come back as the strings read from the file, not as parsed numbers.
            Assert.Equal(new[] { "1", "5" }, input.getX());
            Assert.Equal(new[] { "2", "6" }, input.getY());
            Assert.Equal(new[] { "30", "7" }, input.getW());
            Assert.Equal(new[] { "20", "8" }, input.getH());

            // a line whose size is not a number, or whose image is missing, fails the list
            File.WriteAllText(seg, a + "\tk1\t1\t2\tthirty\t20\n");
            // The call returns null rather than skipping the bad line.
            Assert.Null(input.getFileSegmentList(seg));
            // gone.jpg is never created, so this time only the image check can fail.
            File.WriteAllText(seg, Path.Combine(dir, "gone.jpg") + "\tk1\t1\t2\t3\t4\n");
            Assert.Null(input.getFileSegmentList(seg));
        }

        [Fact]
        public void AccessListReadsImagesAndSegmentsFromAnMdbFile()
        {
            string a = Image(dir, "a.jpg");
            string b = Image(dir, "b.jpg");
            string mdb = Path.Combine(dir, "images.mdb");
            // The database is written through the SQLite3 ODBC driver, so that driver must be
            // installed. The file carries the .mdb name, which the reader is expected to require.
            using (OdbcConnection con = new OdbcConnection("Driver=SQLite3;Database=" + mdb + ";"))
            {
                con.Open();
                string[] sql = {
                    "CREATE TABLE images (path TEXT, id TEXT, x INTEGER, y INTEGER, w INTEGER, h INTEGER)",
                    "INSERT INTO images VALUES ('" + a + "', 'k1', 1, 2, 30, 20)",
                    "INSERT INTO images VALUES ('" + b + "', 'k2', 5, 6, 7, 8)" };
                foreach (string s in sql)
                    new OdbcCommand(s, con).ExecuteNonQuery();
            }

            Input70 input = new Input70(new RichTextBox());
            // A plain list query needs only the path and id columns.
            Assert.Equal(new[] { a, b }, input.getAccessList(mdb, "SELECT path, id FROM images ORDER BY id"));
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, input.getName());
            // The IDs are also read straight from the indb70 member.
            Assert.Equal(new[] { "k1", "k2" }, input.indb70.getID());

            // A segment query returns path, id, x, y, w, h. Only k2 is selected, and every getter
            // then holds just this one row.
            Assert.Equal(new[] { b }, input.getAccessSegmentList(mdb, "SELECT path, id, x, y, w, h FROM images WHERE id = 'k2'"));
            Assert.Equal(new[] { "k2" }, input.getID());
            Assert.Equal(new[] { "b.jpg" }, input.getName());
            Assert.Equal(new[] { "5" }, input.getX());
            Assert.Equal(new[] { "8" }, input.getH());

            // not an .mdb file, a bad query, a segment query without x, y, w, h
            Assert.Null(input.getAccessList(a, "SELECT path FROM images"));
            Assert.Null(input.getAccessList(mdb, "SELECT path FROM nosuchtable"));
            // Without the x, y, w, h columns the segment reader gives null.
            Assert.Null(input.getAccessSegmentList(mdb, "SELECT path, id FROM images"));
        }

        [Fact]
        public void VideoFileIsSplitIntoFrames()
        {
            // three drawn frames, the dark square moving right
            for (int i = 0; i < 3; i++)
                using (Bitmap b = StartTests.Draw(64, 48, new Rectangle(i * 20, 10, 16, 16)))
                    b.Save(Path.Combine(dir, "d" + i + ".bmp"), ImageFormat.Bmp);
            string avi = Path.Combine(dir, "v.avi");
            // The external ffmpeg tool builds the clip from d0.bmp to d2.bmp at 5 frames per
            // second, so ffmpeg must be on the PATH.
            Process p = Process.Start(new ProcessStartInfo("ffmpeg",
                "-v error -y -framerate 5 -i \"" + Path.Combine(dir, "d%d.bmp") + "\" -q:v 2 \"" + avi + "\"")
                { UseShellExecute = false });
            // The wait must come first, because ExitCode throws while the process is still
            // running.
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);

            VideoInput70 v = new VideoInput70();
            v.setVideoFile(avi);
            // The reader's message becomes the assertion text, so a failed open shows its reason.
            Assert.True(v.getVideoFileStatus(), v.getMessage());
            string frames = Path.Combine(dir, "frames");
            v.setVideoToImagesDir(frames);
            Assert.Equal(frames, v.getVideoToImagesDir());
            // Once the output folder is set, the test expects three frames and three files in it,
            // one per drawn image.
            Assert.Equal(3, v.getNumberOfFrames());
            Assert.Equal(3, Directory.GetFiles(frames).Length);
            // Frame 2 has its square at x 40 to 55, so (48, 18) lies inside and must be dark. (8,
            // 18), where frame 0 had its square, must be light, which shows the frames keep their
            // order.
            Bitmap f2 = v.getBitmap(2);
            Assert.True(f2.GetPixel(48, 18).GetBrightness() < 0.3);
            Assert.True(f2.GetPixel(8, 18).GetBrightness() > 0.7);
            // Frame indexes run from 0, so 3 is past the end and yields null.
            Assert.Null(v.getBitmap(3));

            // Opening a missing file sets the status false with a non-empty message instead of
            // throwing.
            v.setVideoFile(Path.Combine(dir, "missing.avi"));
            Assert.False(v.getVideoFileStatus());
            Assert.NotEqual("", v.getMessage());
        }
    }
}
