using System.Xml;

namespace Dalrodex.DocumentCapture.Dynamics.Nav
{
    /// <summary>
    /// Builds the data of an add-in event: a root element whose Command child names the event,
    /// followed by its values, as the other add-ins send it.
    /// </summary>
    public class AddInEventHelper
    {
        private readonly XmlDocument document = new XmlDocument();

        public AddInEventHelper(string command)
        {
            document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            document.AppendChild(document.CreateElement("root"));
            AddValue("Command", command);
        }

        /// <summary>
        /// Appends a value; the same name may be added more than once.
        /// </summary>
        public void AddValue(string name, string value)
        {
            document.DocumentElement.AppendChild(document.CreateElement(name)).InnerText = value;
        }

        public string GetData()
        {
            return document.InnerXml;
        }
    }
}
