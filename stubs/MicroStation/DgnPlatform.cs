// Stand-in for MicroStation's design-file types (MicroStation, a CAD host, can't be had here): a design file
// with its default model, and elements that belong to a model.
namespace Bentley.DgnPlatformNET
{
    public class DgnFile
    {
        private readonly string m_fileName;

        internal DgnFile(string fileName)
        {
            m_fileName = fileName;
            DefaultModel = new DgnModel("Default");
        }

        internal DgnModel DefaultModel { get; private set; }

        public string GetFileName()
        {
            return m_fileName;
        }
    }

    public class DgnModelRef
    {
        public DgnModel AsDgnModel()
        {
            return this as DgnModel;
        }
    }

    public class DgnModel : DgnModelRef
    {
        internal DgnModel(string modelName)
        {
            ModelName = modelName;
        }

        public string ModelName { get; private set; }
    }
}

namespace Bentley.DgnPlatformNET.Elements
{
    public class Element
    {
        public Element(DgnModel model, string description)
        {
            DgnModel = model;
            Description = description;
        }

        public DgnModel DgnModel { get; private set; }

        public string Description { get; private set; }
    }
}
