// Stand-in for MicroStation's session (MicroStation, a CAD host, can't be had here): the active design file,
// opening another one, key-ins through the loaded add-ins' command tables, and the message center.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Bentley.DgnPlatformNET;

namespace Bentley.MstnPlatformNET
{
    public sealed class Session
    {
        private static readonly Session sInstance = new Session();

        /// <summary>
        /// The session starts, as MicroStation does, with an untitled design file.
        /// </summary>
        private DgnFile m_activeFile = new DgnFile("");

        public static Session Instance
        {
            get
            {
                return sInstance;
            }
        }

        public DgnFile GetActiveDgnFile()
        {
            return m_activeFile;
        }

        public DgnModel GetActiveDgnModel()
        {
            return m_activeFile.DefaultModel;
        }

        /// <summary>
        /// Makes the file active and tells each loaded add-in that its default model is now active.
        /// </summary>
        public void NewDesignFile(string fileName)
        {
            m_activeFile = new DgnFile(fileName);
            foreach (AddIn addIn in AddIn.Loaded)
            {
                addIn.RaiseModelChanged(new AddIn.ModelChangedEventArgs(m_activeFile.DefaultModel, AddIn.ModelChangedEventArgs.ChangeType.Active));
            }
        }

        /// <summary>
        /// Runs a key-in through the command table (commands.xml) embedded in each loaded add-in's assembly:
        /// the static method that the table names gets the rest of the text.
        /// </summary>
        public void Keyin(string keyin)
        {
            foreach (AddIn addIn in AddIn.Loaded)
            {
                Assembly assembly = addIn.GetType().Assembly;
                string table = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("commands.xml", StringComparison.OrdinalIgnoreCase));
                if (table == null)
                {
                    continue;
                }
                using (Stream stream = assembly.GetManifestResourceStream(table))
                {
                    foreach (XElement handler in XDocument.Load(stream).Descendants().Where(e => e.Name.LocalName == "KeyinHandler"))
                    {
                        string command = (string)handler.Attribute("Keyin");
                        if (!(keyin.Trim() + " ").StartsWith(command + " ", StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        string function = (string)handler.Attribute("Function");
                        int dot = function.LastIndexOf('.');
                        MethodInfo method = assembly.GetType(function.Substring(0, dot), true).GetMethod(function.Substring(dot + 1), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                        method.Invoke(null, new object[] { keyin.Trim().Substring(command.Length).Trim() });
                        return;
                    }
                }
            }
            Console.WriteLine("Unknown command: " + keyin);
        }
    }

    public sealed class MessageCenter
    {
        private static readonly MessageCenter sInstance = new MessageCenter();

        public static MessageCenter Instance
        {
            get
            {
                return sInstance;
            }
        }

        /// <summary>
        /// Writes the message to the console in place of MicroStation's message center.
        /// </summary>
        public void ShowInfoMessage(string brief, string detailed, bool openAlertDialog)
        {
            Console.WriteLine("Info: " + brief);
        }
    }
}
