/*
 * Manages one current project: it builds the project's folder layout, writes the ProjectData
 * record to an XML project file, and reads that file back while pointing the MicroStation session
 * at the project's design file. ProjectFileName must be set before CreateProjectStruct,
 * SaveProject or updateXML. SaveProject copies files into the MicroStation and EICAD folders that
 * CreateProjectStruct makes, so those folders must exist first. updateXML only rewrites the XML.
 * Bundled resources such as Empty.dgn, Template.itl and the cell library are resolved relative to
 * the directory of the executing assembly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LORDEVEL.PublicData
{
    public class ProjectManager
    {
        /// <summary>
        /// This is the backing field for Instance and is created on first access.
        /// </summary>
        private static ProjectManager sInstance;

        #region 全局属性
        /// <summary>
        /// 单元连接字段
        /// </summary>
        public const string m_lableName = "LXZD";

        /// <summary>
        /// 柱式墩单幅单元名称
        /// </summary>
        public const string m_Single_pierCellName = "柱式墩单幅";
        /// <summary>
        /// 柱式台单幅单元名称
        /// </summary>
        public const string m_Single_pillarCellName = "柱式台单幅";
        /// <summary>
        /// 柱式墩双幅单元名称
        /// </summary>
        public const string m_Dou_pierCellName = "柱式墩双幅";
        /// <summary>
        /// 柱式台双幅单元名称
        /// </summary>
        public const string m_Dou_pillarCellName = "柱式台双幅";
        /// <summary>
        /// 柱式墩柱式台DGN文件路径
        /// </summary>
        public static string m_dgnCellPath
        {
            // The path is built beside the assembly, and whether the file exists is not checked.
            get
            {
                return System.IO.Path.Combine(AssemblyDirectory, "柱式墩柱式台.dgn");
            }
        }
        #endregion

        public static ProjectManager Instance
        {
            get
            {
                // The first call creates the object, and every later call returns that same one.
                if (sInstance == null)
                {
                    sInstance = new ProjectManager();
                }

                return sInstance;
            }
        }
        public string ProjectFileName { get; set; }
        /// <summary>
        /// Starts as an empty record, so current is not null before any project is loaded.
        /// </summary>
        public ProjectData current = new ProjectData();

        public ProjectManager()
        {
            ProjectFileName = "";
        }

        public static String AssemblyDirectory
        {
            get
            {
                // CodeBase is a file URI with escaped characters, so a folder named My Tools
                // appears as My%20Tools. UnescapeDataString turns it back before the directory
                // part is taken.
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return System.IO.Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }

        public bool IsOpenProject()
        {
            // With the default state this returns false, because ProjectFileName starts empty even
            // though current is not null.
            if (current == null || string.IsNullOrEmpty(ProjectFileName))
            {
                return false;
            }
            return true;
        }

        public void LoadProject(string projectFileName)
        {
            // A missing file is ignored silently, and the previously loaded project stays current.
            if (System.IO.File.Exists(projectFileName))
            {
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(projectFileName))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(ProjectData));
                    // Malformed XML makes Deserialize throw, and nothing here catches it.
                    object data = xml.Deserialize(streamReader);
                    if (data != null)
                    {
                        // The name is kept only once the file was found and read.
                        ProjectFileName = projectFileName;
                        current = data as ProjectData;

                        // These paths are recomputed from where the file now lies, so a project
                        // folder that has been moved still resolves its design file and template.
                        current.XmlPath = System.IO.Path.GetDirectoryName(ProjectFileName);
                        current.ItlFileFullPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ProjectFileName), "EICAD", "Template.itl");

                        // This is an exact string comparison, so a difference only in case or
                        // separators still counts as a different file and triggers NewDesignFile.
                        if (Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnFile().GetFileName() != System.IO.Path.Combine(current.XmlPath, "MicroStation", "MicroStation.dgn"))
                        {
                            Bentley.MstnPlatformNET.Session.Instance.NewDesignFile(System.IO.Path.Combine(current.XmlPath, "MicroStation", "MicroStation.dgn"));
                        }
                    }
                }
            }
        }

        public void updateXML()
        {
            // Unlike SaveProject, this has no try/catch, so an empty ProjectFileName or an IO
            // error reaches the caller.
            using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(ProjectFileName))
            {
                XmlSerializer xml = new XmlSerializer(typeof(ProjectData));
                xml.Serialize(streamWriter, current);
            }
        }

        public void SaveProject()
        {
            try
            {
                // Overwrite is true, so every save replaces the project's design file with the
                // blank Empty.dgn. The target folders must already exist, or the copy throws.
                System.IO.File.Copy(System.IO.Path.Combine(AssemblyDirectory, "Empty.dgn"), System.IO.Path.GetDirectoryName(ProjectFileName) + "\\MicroStation\\MicroStation.dgn", true);

                System.IO.File.Copy(System.IO.Path.Combine(AssemblyDirectory, "Template.itl"), System.IO.Path.GetDirectoryName(ProjectFileName) + "\\EICAD\\Template.itl", true);


                // This points at the template that was just copied, which is the same location
                // that LoadProject recomputes.
                current.ItlFileFullPath = System.IO.Path.GetDirectoryName(ProjectFileName) + "\\EICAD\\Template.itl";

                using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(ProjectFileName))
                {
                    XmlSerializer xml = new XmlSerializer(typeof(ProjectData));
                    xml.Serialize(streamWriter, current);
                }
            }
            catch (Exception ex)
            {
                // A failure is only shown to the user. The method then returns normally, possibly
                // after some copies have already been done and the XML has not been written.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// 建立工程文件夹
        /// </summary>
        public void CreateProjectStruct()
        {
            // Both values come from ProjectFileName, so it must be a full path set before this
            // call.
            current.XmlPath = System.IO.Path.GetDirectoryName(ProjectFileName);
            current.XmlFileName = System.IO.Path.GetFileNameWithoutExtension(ProjectFileName);
            // When the project file already exists, the folder that holds it is emptied before the
            // layout is rebuilt.
            if (System.IO.File.Exists(ProjectFileName))//如果工程文件已经存在,删除该工程下的所有文件
            {
                DeleteDir(System.IO.Path.GetDirectoryName(ProjectFileName));
            }
            string MicroStationPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ProjectFileName), "MicroStation");
            // Each folder is created only if it is missing, so calling this on an existing layout
            // leaves it in place.
            if (!System.IO.Directory.Exists(MicroStationPath))
            {
                System.IO.Directory.CreateDirectory(MicroStationPath);
            }
            string EICADPath = System.IO.Path.Combine(current.XmlPath, "EICAD");
            if (!System.IO.Directory.Exists(EICADPath))
            {
                System.IO.Directory.CreateDirectory(EICADPath);
            }
            // Import and Export sit under EICAD, which the step above has already made.
            string Import = System.IO.Path.Combine(current.XmlPath, "EICAD", "Import");
            if (!System.IO.Directory.Exists(Import))
            {
                System.IO.Directory.CreateDirectory(Import);
            }
            string Export = System.IO.Path.Combine(current.XmlPath, "EICAD", "Export");
            if (!System.IO.Directory.Exists(Export))
            {
                System.IO.Directory.CreateDirectory(Export);
            }
        }

        /// <summary>
        /// 删除文件夹和文件
        /// </summary>
        /// <param name="srcPath">待删除的目录路径</param>
        private void DeleteDir(string srcPath)
        {
            try
            {
                // Only the contents are removed: every file and subfolder, including ones
                // unrelated to the project, while the folder itself is kept.
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(srcPath);
                //获取目录下（不包含子目录）的文件和子目录
                foreach (System.IO.FileSystemInfo fileSystemInfo in directoryInfo.GetFileSystemInfos())
                {
                    if (fileSystemInfo is System.IO.DirectoryInfo)     //判断是否文件夹
                    {
                        System.IO.DirectoryInfo subdir = new System.IO.DirectoryInfo(fileSystemInfo.FullName);
                        // The true argument deletes the subfolder recursively, together with
                        // everything inside it.
                        subdir.Delete(true);                            //删除子目录和文件
                    }
                    else
                    {
                        System.IO.File.Delete(fileSystemInfo.FullName);  //删除指定文件
                    }
                }
            }
            catch (Exception)
            {
                // Rethrowing keeps the original stack trace, and CreateProjectStruct does not
                // catch, so the error reaches its caller.
                throw;
            }
        }
    }
}
