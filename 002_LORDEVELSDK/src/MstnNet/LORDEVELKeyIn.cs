namespace LORDEVEL.SDK.MstnNet
{
    public class LORDEVELKeyIn
    {
        /// <summary>
        /// Sends the key-in to MicroStation, which runs it through the registered key-in tables.
        /// </summary>
        public static void KeyIn(string keyin)
        {
            Bentley.MstnPlatformNET.Session.Instance.Keyin(keyin);
        }
    }
}
