using Bentley.DgnPlatformNET;
using Bentley.DgnPlatformNET.Elements;
using Bentley.MstnPlatformNET;

namespace LORDEVEL.SDK.PlatformNET.Drawing
{
    /// <summary>
    /// Follows the active model and describes the elements drawn in it.
    /// </summary>
    public class LORDEVELDrawingManager
    {
        private static LORDEVELDrawingManager sInstance;

        public static LORDEVELDrawingManager Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new LORDEVELDrawingManager();
                }

                return sInstance;
            }
        }

        /// <summary>
        /// The model that last became active.
        /// </summary>
        public DgnModel DrawingModel { get; private set; }

        public void SetDrawingModel(DgnModel model)
        {
            DrawingModel = model;
        }

        /// <summary>
        /// The element's description followed by the drawing model's name; null for an element of
        /// another model, so that MicroStation keeps its own.
        /// </summary>
        public string ElementDescription(Element element)
        {
            if (element.DgnModel != DrawingModel)
            {
                return null;
            }
            return element.Description + " (" + DrawingModel.ModelName + ")";
        }

        /// <summary>
        /// Shows the description of an element of the drawing model in the message center.
        /// </summary>
        public void ElementDBClick(Element element)
        {
            string description = ElementDescription(element);
            if (description != null)
            {
                MessageCenter.Instance.ShowInfoMessage(description, description, false);
            }
        }
    }
}
