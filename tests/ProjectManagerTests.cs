/*
 * Tests ProjectManager's project files on disk: CreateProjectStruct lays out the folders,
 * SaveProject copies the template files and writes the project XML, LoadProject reads the XML back
 * and opens the drawing, updateXML rewrites only the XML, and IsOpenProject reports whether a
 * project has been read. xUnit creates a new class instance for each test, so each test gets its
 * own temporary root, and Dispose deletes that root with everything below it. Parallel runs are
 * turned off for the whole assembly because LoadProject changes the active file of the shared
 * Session.
 */
using System;
using System.Data;
using System.IO;
using System.Xml.Linq;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using LORDEVEL.PublicData;
using Xunit;

// The shared session, ProjectManager.Instance and the add-in's singletons are used by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LORDEVEL.Tests
{
    public class ProjectManagerTests : IDisposable
    {
        /// <summary>
        /// A Guid in "N" format (32 hex digits, no dashes) keeps the roots of separate tests apart.
        /// </summary>
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "LORDEVEL.Tests", Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        /// <summary>
        /// Gives a new manager the project file Road.xml inside the folder under the root and lays
        /// out its folders; nothing is saved yet.
        /// </summary>
        private ProjectManager Create(string folder)
        {
            ProjectManager manager = new ProjectManager();
            manager.ProjectFileName = Path.Combine(m_root, folder, "Road.xml");
            manager.CreateProjectStruct();
            return manager;
        }

        [Fact]
        public void CreateProjectStruct_MakesTheLayoutAndEmptiesTheFolderOnlyForAnExistingProject()
        {
            string folder = Path.Combine(m_root, "Road");
            // The folder already exists and holds a file of its own, to check that a first
            // CreateProjectStruct keeps such files.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "keep");
            ProjectManager manager = Create("Road");
            foreach (string sub in new[] { "MicroStation", "EICAD", Path.Combine("EICAD", "Import"), Path.Combine("EICAD", "Export") })
            {
                Assert.True(Directory.Exists(Path.Combine(folder, sub)), sub);
            }
            // XmlPath is the folder of the project file, and XmlFileName is the file's name
            // without the .xml extension.
            Assert.Equal(folder, manager.current.XmlPath);
            Assert.Equal("Road", manager.current.XmlFileName);
            Assert.True(File.Exists(Path.Combine(folder, "notes.txt")));

            manager.SaveProject();
            // Road.xml now exists, so a second call empties the folder, removing notes.txt and
            // Road.xml, and builds the subfolders again.
            manager.CreateProjectStruct();
            Assert.False(File.Exists(Path.Combine(folder, "notes.txt")));
            Assert.False(File.Exists(manager.ProjectFileName));
            Assert.True(Directory.Exists(Path.Combine(folder, "EICAD", "Export")));
        }

        [Fact]
        public void SaveProject_CopiesTheTemplatesAndWritesTheXml()
        {
            ProjectManager manager = SaveWithBridge();
            string folder = Path.Combine(m_root, "Road");
            Assert.True(File.Exists(Path.Combine(folder, "MicroStation", "MicroStation.dgn")));
            Assert.True(File.Exists(Path.Combine(folder, "EICAD", "Template.itl")));
            XElement xml = XDocument.Load(manager.ProjectFileName).Root;
            // The saved ItlFile is an absolute path joined with backslashes, so after the folder
            // moves it still points at the old place.
            Assert.Equal(folder + "\\EICAD\\Template.itl", (string)xml.Element("ItlFile"));
            // The table assigned before saving is written as text under VariousProfessionData, so
            // its row value appears there.
            Assert.Contains("K1+200大桥", xml.Element("VariousProfessionData").Element("桥梁数据").Value);
        }

        [Fact]
        public void LoadProject_FromAMovedFolder_RebuildsThePathsAndOpensTheDrawingOnce()
        {
            SaveWithBridge();
            string moved = Path.Combine(m_root, "Moved");
            // Moving the folder leaves every absolute path saved in the XML pointing at the old
            // location.
            Directory.Move(Path.Combine(m_root, "Road"), moved);

            ProjectManager manager = new ProjectManager();
            manager.LoadProject(Path.Combine(moved, "Road.xml"));
            Assert.Equal(moved, manager.current.XmlPath);
            Assert.Equal(Path.Combine(moved, "EICAD", "Template.itl"), manager.current.ItlFileFullPath);
            // The first row of the table comes back unchanged after the round trip through the
            // XML.
            Assert.Equal("K1+200大桥", manager.current.VariousProfessionData.BrigeData.Rows[0]["名称"]);
            DgnFile opened = Session.Instance.GetActiveDgnFile();
            Assert.Equal(Path.Combine(moved, "MicroStation", "MicroStation.dgn"), opened.GetFileName());

            // Loading the same project again must not open the drawing again: the active DgnFile
            // stays the same object, whereas NewDesignFile would create a new one.
            manager.LoadProject(Path.Combine(moved, "Road.xml"));
            Assert.Same(opened, Session.Instance.GetActiveDgnFile());
        }

        [Fact]
        public void UpdateXML_RewritesTheXmlAndLeavesTheDrawing()
        {
            ProjectManager manager = Create("Road");
            manager.SaveProject();
            string drawing = Path.Combine(m_root, "Road", "MicroStation", "MicroStation.dgn");
            // Marks the drawing, so that a rewrite or a fresh copy by updateXML would show up
            // below.
            File.WriteAllText(drawing, "drawn");
            manager.current.ItlFileFullPath = "changed";
            manager.updateXML();
            Assert.Equal("changed", (string)XDocument.Load(manager.ProjectFileName).Root.Element("ItlFile"));
            Assert.Equal("drawn", File.ReadAllText(drawing));
        }

        [Fact]
        public void IsOpenProject_OnlyOnceThisInstanceHasReadAProject()
        {
            ProjectManager saved = Create("Road");
            saved.SaveProject();
            ProjectManager manager = new ProjectManager();
            Assert.False(manager.IsOpenProject());

            // A project file that does not exist leaves the manager closed, and the test expects
            // no exception.
            manager.LoadProject(Path.Combine(m_root, "Road", "Missing.xml"));
            Assert.False(manager.IsOpenProject());

            manager.LoadProject(saved.ProjectFileName);
            Assert.True(manager.IsOpenProject());
        }

        private ProjectManager SaveWithBridge()
        {
            ProjectManager manager = Create("Road");
            DataTable bridges = new DataTable("桥梁");
            bridges.Columns.Add("名称");
            bridges.Rows.Add("K1+200大桥");
            // The table is set on a new VariousProfessionData before saving, so SaveProject writes
            // it into the XML.
            manager.current.VariousProfessionData = new VariousProfessionData { BrigeData = bridges };
            manager.SaveProject();
            return manager;
        }
    }
}
