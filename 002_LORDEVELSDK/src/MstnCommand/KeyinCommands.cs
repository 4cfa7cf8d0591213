using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using LORDEVEL.SDK.MstnNet;



namespace LORDEVEL.SDK.MstnCommand {
    internal class KeyinCommands {
        /// <summary>
        /// Empty body; the add-in's Run issues the key-in "LORDEVELMstnCmd InitalizeUI", which
        /// lands here.
        /// </summary>
        public static void InitalizeUI(string unparsed) {
        }
    }
}
