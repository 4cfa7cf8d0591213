using System.Collections.Generic;
using Bentley.DgnPlatformNET.Elements;

namespace LORDEVEL.SDK.MstnNet
{
    /// <summary>
    /// Passes MicroStation's element double-clicks and description requests to the registered handlers.
    /// </summary>
    public class LORDEVELFunction
    {
        private static LORDEVELFunction sInstance;

        /// <summary>
        /// An element was double-clicked.
        /// </summary>
        public delegate void ElementDBClickEvent(Element element);

        /// <summary>
        /// MicroStation asks for an element's description; null where the handler has none.
        /// </summary>
        public delegate string ElementDescriptionEvent(Element element);

        private readonly List<ElementDBClickEvent> m_dbClickEvents = new List<ElementDBClickEvent>();
        private readonly List<ElementDescriptionEvent> m_descriptionEvents = new List<ElementDescriptionEvent>();

        public static LORDEVELFunction Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new LORDEVELFunction();
                }

                return sInstance;
            }
        }

        public void AddElementDBClickEvent(ElementDBClickEvent handler)
        {
            m_dbClickEvents.Add(handler);
        }

        public void AddElementDescriptionEvent(ElementDescriptionEvent handler)
        {
            m_descriptionEvents.Add(handler);
        }

        /// <summary>
        /// Called by MicroStation when an element is double-clicked.
        /// </summary>
        public void ElementDBClick(Element element)
        {
            foreach (ElementDBClickEvent handler in m_dbClickEvents)
            {
                handler(element);
            }
        }

        /// <summary>
        /// Called by MicroStation for an element's description: the first text that a handler returns,
        /// or null, so that MicroStation keeps its own.
        /// </summary>
        public string ElementDescription(Element element)
        {
            foreach (ElementDescriptionEvent handler in m_descriptionEvents)
            {
                string description = handler(element);
                if (description != null)
                {
                    return description;
                }
            }
            return null;
        }
    }
}
