namespace LORDEVEL.SDK.PlatformNET.Helper
{
    /// <summary>
    /// Holds the loaded add-in for the code that needs it.
    /// </summary>
    public class AddInHelper
    {
        private static AddInHelper sInstance;

        public static AddInHelper Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new AddInHelper();
                }

                return sInstance;
            }
        }

        /// <summary>
        /// Set by the add-in's Run.
        /// </summary>
        public Bentley.MstnPlatformNET.AddIn AddIn { get; set; }
    }
}
