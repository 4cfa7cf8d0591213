/*
 * Loads the add-in assembly through AddIn.Load, as MicroStation does, and checks what the host
 * sees afterwards: the add-in stored in AddInHelper, key-ins looked up in its command table, the
 * drawing model following NewDesignFile, descriptions and double-clicks limited to that model, and
 * the example program's output. Each test unloads the add-in in a finally block, because
 * AddIn.Loaded and the singletons last for the whole run and a leftover add-in would still receive
 * later ModelChanged events and key-ins. Output captures console text so that messages from
 * MessageCenter and Keyin can be asserted.
 */
using System;
using System.IO;
using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET;
using LORDEVEL.SDK.MstnNet;
using LORDEVEL.SDK.PlatformNET.Drawing;
using LORDEVEL.SDK.PlatformNET.Helper;
using Xunit;

namespace LORDEVEL.Tests
{
    /// <summary>
    /// The add-in loaded through the MicroStation stand-in as MicroStation loads it.
    /// </summary>
    public class AddInTests
    {
        private static readonly string AddInPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LORDEVELSDK.dll");

        /// <summary>
        /// Swaps Console.Out for a StringWriter while the action runs and restores it in finally,
        /// so a throwing action does not leave later tests writing into the capture; returns all
        /// text written.
        /// </summary>
        private static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        [Fact]
        public void Load_RunsTheAddInAndItsKeyinGoesThroughTheTable()
        {
            AddIn addIn = null;
            // An empty capture shows that loading and Run write nothing to the console.
            Assert.Equal("", Output(() => addIn = AddIn.Load(AddInPath)));
            try
            {
                Assert.Same(addIn, AddInHelper.Instance.AddIn);
                // No table entry matches this text followed by a space, so Keyin searches the
                // tables of all loaded add-ins, invokes nothing and prints "Unknown command".
                Assert.Contains("Unknown command", Output(() => Session.Instance.Keyin("LORDEVELMstnCmd Missing")));
            }
            finally
            {
                addIn.Unload();
            }
        }

        [Fact]
        public void NewDesignFile_MakesItsModelTheDrawingModel()
        {
            AddIn addIn = AddIn.Load(AddInPath);
            try
            {
                // NewDesignFile raises ModelChanged with the new file's default model on every
                // loaded add-in; the assertion checks that the add-in kept that model as its
                // drawing model.
                Session.Instance.NewDesignFile(Path.Combine(Path.GetTempPath(), "Road.dgn"));
                Assert.Same(Session.Instance.GetActiveDgnModel(), LORDEVELDrawingManager.Instance.DrawingModel);
            }
            finally
            {
                addIn.Unload();
            }
        }

        [Fact]
        public void DoubleClickAndDescription_OnlyForElementsOfTheDrawingModel()
        {
            AddIn addIn = AddIn.Load(AddInPath);
            try
            {
                // Read before the new file opens, so this model belongs to the previous active
                // file and is not the drawing model.
                DgnModel other = Session.Instance.GetActiveDgnModel();
                Session.Instance.NewDesignFile(Path.Combine(Path.GetTempPath(), "Road.dgn"));
                Element line = new Element(Session.Instance.GetActiveDgnModel(), "Line");
                Element arc = new Element(other, "Arc");

                // The description is the element text followed by the model name in parentheses,
                // so "Line" in model "Default" gives "Line (Default)"; the arc's model differs, so
                // its result is null.
                Assert.Equal("Line (Default)", LORDEVELFunction.Instance.ElementDescription(line));
                Assert.Null(LORDEVELFunction.Instance.ElementDescription(arc));
                Assert.Contains("Info: Line (Default)", Output(() => LORDEVELFunction.Instance.ElementDBClick(line)));
                // Empty output shows that a double-click on an element outside the drawing model
                // shows no message.
                Assert.Equal("", Output(() => LORDEVELFunction.Instance.ElementDBClick(arc)));
            }
            finally
            {
                addIn.Unload();
            }
        }

        [Fact]
        public void Unload_EndsTheAddInWithoutLogout()
        {
            // The licence stand-in's Logout throws, so reaching it fails the unload.
            AddIn.Load(AddInPath).Unload();
            // The unloaded add-in's command table is no longer searched, so even this key-in is
            // reported as "Unknown command".
            Assert.Contains("Unknown command", Output(() => Session.Instance.Keyin("LORDEVELMstnCmd InitalizeUI")));
        }

        [Fact]
        public void Example_RunsTheJobsInOrder()
        {
            // A new folder for each run keeps this project apart from earlier runs; finally
            // deletes it.
            string folder = Path.Combine(Path.GetTempPath(), "LORDEVEL.Tests", Guid.NewGuid().ToString("N"));
            try
            {
                string output = Output(() => Assert.Equal(0, LORDEVEL.Example.Program.Main(new[] { Path.Combine(folder, "Road.xml") })));
                // The expected active file shows that loading the project opened MicroStation.dgn
                // in the project's MicroStation subfolder.
                Assert.Contains("Active file: " + Path.Combine(folder, "MicroStation", "MicroStation.dgn"), output);
                Assert.Contains("Info: Line (Default)", output);
                Assert.Contains("another model: none", output);
                Assert.Contains("4. Unloaded the add-in", output);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
