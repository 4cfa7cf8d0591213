/*
 * Registers a MicroStation add-in under the task ID LORDEVELMstnCommand and, when the platform
 * runs it, connects platform events to the drawing manager and to license handling. Run stores
 * this instance in AddInHelper, registers element double-click and element description callbacks
 * that forward to LORDEVELDrawingManager, and then issues a key-in to initialize the UI. When a
 * model becomes active, the drawing manager receives it, and on unload any logged-in license user
 * is logged out.
 */
using System;
using Bentley.MstnPlatformNET;
using LORDEVEL.SDK.PlatformNET.Drawing;
using LORDEVEL.SDK.PlatformNET.Helper;


namespace LORDEVEL.SDK.Command
{
    [AddInAttribute(MdlTaskID = "LORDEVELMstnCommand")]
    sealed class AddIn : Bentley.MstnPlatformNET.AddIn
    {
        
        /// <summary>
        /// Set by the private constructor to the instance being constructed, and null until then.
        /// </summary>
        public static AddIn Addin = null;
        #region Constructors

        private AddIn(IntPtr mdlDesc) : base(mdlDesc)
        {
            Addin = this;
        }

        #endregion
        protected override int Run(String[] commandLine)
        {
            this.ReloadEvent += new ReloadEventHandler(MSCEAddinCommand_ReloadEvent);
            this.UnloadedEvent += new UnloadedEventHandler(MSCEAddinCommand_UnloadedEvent);
            this.ModelChangedEvent += new AddIn.ModelChangedEventHandler(AddIn_ModelChangedEvent);

            AddInHelper.Instance.AddIn = this;

            MstnNet.LORDEVELFunction.Instance.AddElementDBClickEvent(new LORDEVEL.SDK.MstnNet.LORDEVELFunction.ElementDBClickEvent(LORDEVELDrawingManager.Instance.ElementDBClick));
            MstnNet.LORDEVELFunction.Instance.AddElementDescriptionEvent(new LORDEVEL.SDK.MstnNet.LORDEVELFunction.ElementDescriptionEvent(LORDEVELDrawingManager.Instance.ElementDescription));

            LORDEVEL.SDK.MstnNet.LORDEVELKeyIn.KeyIn("LORDEVELMstnCmd InitalizeUI");

            return 0;
        }

        private void AddIn_ModelChangedEvent(Bentley.MstnPlatformNET.AddIn senderIn, AddIn.ModelChangedEventArgs eventArgsIn)
        {
            // Only activation changes reach the drawing manager; other change types are ignored.
            if (eventArgsIn.Change == AddIn.ModelChangedEventArgs.ChangeType.Active)
            {
                LORDEVELDrawingManager.Instance.SetDrawingModel(eventArgsIn.DgnModelRef.AsDgnModel());
            }
        }

        private void MSCEAddinCommand_ReloadEvent(Bentley.MstnPlatformNET.AddIn sender, ReloadEventArgs eventArgs)
        {

        }
        private void MSCEAddinCommand_UnloadedEvent(Bentley.MstnPlatformNET.AddIn sender, UnloadedEventArgs eventArgs)
        {
            // Logout is only attempted when a user is logged in.
            if (CivilStation.ClientTool.UserLicense.Instance.IsLogined)
            {
                CivilStation.ClientTool.UserLicense.Instance.Logout();
            }
        }

        protected override void OnUnloading(UnloadingEventArgs eventArgs)
        {

            base.OnUnloading(eventArgs);
        }
    }
}
