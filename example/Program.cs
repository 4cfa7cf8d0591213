// Plays MicroStation's part and the user's through the MicroStation stand-in: loads the add-in, creates, saves
// and loads a project, double-clicks and describes elements, then unloads the add-in.
using System;
using System.IO;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET;
using LORDEVEL.PublicData;
using LORDEVEL.SDK.MstnNet;
using LORDEVEL.SDK.PlatformNET.Drawing;

namespace LORDEVEL.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The project file path is the only argument; any other count prints the usage line
            // and returns 1 before the add-in is loaded.
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: mono LORDEVEL.Example.exe <project file>");
                return 1;
            }
            // Taken while the session still holds its untitled file, so the last description check
            // has an element whose model is not the drawing model.
            DgnModel untitled = Session.Instance.GetActiveDgnModel();

            // Load creates the add-in class found in the DLL beside the running executable and
            // calls its Run, which fills AddInHelper.Instance.AddIn.
            AddIn addIn = AddIn.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LORDEVELSDK.dll"));
            Console.WriteLine("1. Loaded the add-in " + addIn.GetType().FullName);

            ProjectManager project = ProjectManager.Instance;
            project.ProjectFileName = Path.GetFullPath(args[0]);
            project.CreateProjectStruct();
            project.SaveProject();
            // Loading the project opens its drawing as the active design file through
            // NewDesignFile, which raises ModelChanged on the loaded add-in and so sets the
            // drawing model that the next line reads.
            project.LoadProject(project.ProjectFileName);
            DgnModel drawingModel = LORDEVELDrawingManager.Instance.DrawingModel;
            Console.WriteLine("2. Created, saved and loaded " + project.ProjectFileName + "; open: " + project.IsOpenProject());
            Console.WriteLine("   Active file: " + Session.Instance.GetActiveDgnFile().GetFileName());
            Console.WriteLine("   Drawing model: " + drawingModel.ModelName + ", the active model: " + (drawingModel == Session.Instance.GetActiveDgnModel()));

            // The line belongs to the new file's default model, which is the drawing model, so the
            // double-click prints "Info: Line (Default)" and the description is "Line (Default)".
            Element line = new Element(Session.Instance.GetActiveDgnModel(), "Line");
            Console.WriteLine("3. Double-click on a line of the drawing model:");
            LORDEVELFunction.Instance.ElementDBClick(line);
            Console.WriteLine("   Its description: " + LORDEVELFunction.Instance.ElementDescription(line));
            // Every handler returns null for the untitled file's model, so the ?? prints the
            // fallback text.
            Console.WriteLine("   Description of a line of another model: " + (LORDEVELFunction.Instance.ElementDescription(new Element(untitled, "Line")) ?? "none, MicroStation keeps its own"));

            // After Unload the add-in is gone from AddIn.Loaded, so later key-ins and model
            // changes no longer reach it.
            addIn.Unload();
            Console.WriteLine("4. Unloaded the add-in");
            return 0;
        }
    }
}
