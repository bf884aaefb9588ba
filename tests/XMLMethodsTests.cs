/*
 * Round-trips categories, window settings and a file list through XMLMethods: each test serializes
 * objects, reads them back, compares every field, then deletes the XML file in a finally block.
 * Category and window data use a Data folder under the application's startup path, which the
 * fixture creates when absent; the file list uses a temporary path the test passes in.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using File_Marker.Classes;
using File_Marker.Data;
using Xunit;

namespace FileMarker.Tests
{
    public class XMLMethodsTests : System.IDisposable
    {
        static readonly string StartupPath = System.Windows.Forms.Application.StartupPath;
        readonly XMLMethods xml = new XMLMethods();
        /// <summary>
        /// Field initializers run before the constructor body, so this records whether Data existed
        /// before the constructor creates it.
        /// </summary>
        readonly bool madeData = !Directory.Exists(StartupPath + "\\Data");

        public XMLMethodsTests()
        {
            Directory.CreateDirectory(StartupPath + "\\Data");
        }

        public void Dispose()
        {
            // Only a folder this instance created is removed, and the non-recursive Delete needs
            // it empty, so the XML files must already be gone.
            if (madeData) Directory.Delete(StartupPath + "\\Data");
        }

        [Fact]
        public void CategoriesComeBackWithTheirFoldersAndFilters()
        {
            var cfm = new CategoriesFM
            {
                A1DCname = "Movies",
                A2DCimg = "\\Data\\CatImages\\movies.png",
                A3DCFolders = new ArrayList { "All", "C:\\Films" },
                A4DCFilters = new ArrayList { "*.avi", "*.mkv" }
            };
            try
            {
                xml.SerializeToXMLCategories(new List<CategoriesFM> { cfm });
                List<CategoriesFM> back = xml.DeserializeFromXMLCategories();

                CategoriesFM c = Assert.Single(back);
                Assert.Equal("Movies", c.A1DCname);
                Assert.Equal("\\Data\\CatImages\\movies.png", c.A2DCimg);
                // The ArrayList is turned into an array so the element-wise comparison lines up
                // with the expected object array.
                Assert.Equal(new object[] { "All", "C:\\Films" }, c.A3DCFolders.ToArray());
                Assert.Equal(new object[] { "*.avi", "*.mkv" }, c.A4DCFilters.ToArray());
            }
            finally { File.Delete(StartupPath + "\\Data\\categories.xml"); }
        }

        [Fact]
        public void WindowSettingsComeBack()
        {
            var app = new AppData { mTop = 12, mLeft = 34, mWidth = 586, mHeigth = 578, mStartUp = true };
            try
            {
                xml.SerializeToXMLSingle(app);
                AppData back = xml.DeserializeFromXMLSingle();

                // Expected numbers are written as doubles because boxed values compare by type as
                // well; an int 12 would not equal a double 12.
                Assert.Equal(new object[] { 12d, 34d, 586d, 578d, true },
                    new object[] { back.mTop, back.mLeft, back.mWidth, back.mHeigth, back.mStartUp });
            }
            finally { File.Delete(StartupPath + "\\Data\\app.xml"); }
        }

        [Fact]
        public void FileListOverwritesAnExistingDataFile()
        {
            string path = Path.GetTempFileName();
            // Pre-filling with 5000 characters checks that the write truncates, since leftover
            // text after the XML would corrupt what is read back.
            File.WriteAllText(path, new string('x', 5000));
            var fm = new FileFM
            {
                A1FILEviewed = true,
                A2FILEname = "clip.avi",
                A3FILEnotes = "note",
                A4FILErating = 7,
                A5FILEfullName = "\\sub\\clip.avi",
                A6Brush = "#FF006400"
            };
            try
            {
                // Unlike the other two tests, the destination here is an explicit path rather than
                // the Data folder.
                xml.SerializeToXMLFILE(new List<FileFM> { fm }, path);
                FileFM f = Assert.Single(xml.DeserializeFromXMLFILE(path));

                Assert.Equal(new object[] { true, "clip.avi", "note", 7, "\\sub\\clip.avi", "#FF006400" },
                    new object[] { f.A1FILEviewed, f.A2FILEname, f.A3FILEnotes, f.A4FILErating, f.A5FILEfullName, f.A6Brush });
            }
            finally { File.Delete(path); }
        }
    }
}
