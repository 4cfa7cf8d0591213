/*
 * Holds the project record that ProjectManager reads and writes with XmlSerializer: the project
 * folder, the file name, the template path and the tables for each discipline. LoadProject
 * overwrites XmlPath and ItlFileFullPath from the project file's location, so the values stored in
 * the XML for them are replaced on every load. The MicroStation and LineGeometry members are
 * excluded from serialization and exist only in memory.
 */
using System;
using System.Data;
using System.Xml.Serialization;

namespace LORDEVEL.PublicData
{
    [Serializable]
    public class ProjectData
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object while
        /// deserializing.
        /// </summary>
        public ProjectData()
        {
        
        }
        public ProjectData(string name)
        {
            this.XmlFileName = name;
        }
        public ProjectData(string name, string path)
        {
            XmlFileName = name;
            XmlPath = path;
        }

        [XmlElement("XmlPath")]
        public string XmlPath
        {
            get;
            set;
        }

        [XmlElement("XmlFileName")]
        public string XmlFileName
        {
            get;
            set;
        }

        [XmlElement("ItlFile")]
        public string ItlFileFullPath
        {
            get;
            set;
        }
        /// <summary>
        /// If the XML has no VariousProfessionData element, this stays null after loading.
        /// </summary>
        [XmlElement("VariousProfessionData")]
        public VariousProfessionData VariousProfessionData
        {
            get;
            set;
        }

        /// <summary>
        /// Because of XmlIgnore, this is never written to the project file, and it is null on a
        /// freshly deserialized object.
        /// </summary>
        [XmlIgnore]
        public MicroStation ms
        {
            get;
            set;
        }

        /// <summary>
        /// This is also skipped by the serializer, so any geometry file names must be set again
        /// after each load.
        /// </summary>
        [XmlIgnore]
        public LineGeometry geometry
        {
            get;
            set;
        }
    }

    [Serializable]
    public class VariousProfessionData
    {
        /// <summary>
        /// This is also required by XmlSerializer when it rebuilds the nested element.
        /// </summary>
        public VariousProfessionData()
        { 
        
        }
        /// <summary>
        /// 桥梁数据
        /// </summary>
        [XmlElement("桥梁数据")]
        public DataTable BrigeData { get; set; }
        /// <summary>
        /// 隧道数据
        /// </summary>
        [XmlElement("隧道数据")]
        public DataTable TunnelData { get; set; }
        /// <summary>
        /// 路基数据
        /// </summary>
        [XmlElement("路基数据")]
        public DataTable SubgradeData { get; set; }

    }

    [XmlRoot("LineGeometry")]
    public class LineGeometry
    {
        [XmlElement("ICDFile")]
        public string ICDFile
        {
            get;
            set;
        }

        [XmlElement("SQXFile")]
        public string SQXFile
        {
            get;
            set;
        }

        [XmlElement("DLFile")]
        public string DLFile
        {
            get;
            set;
        }
    }

    [XmlRoot("MicroStation")]
    public class MicroStation
    {
        [XmlAttribute("FileName")]
        public string FileName
        {
            get;
            set;
        }
    }
}
