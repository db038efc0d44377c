/*
 * Reads and writes typed values in XML nodes found by a path relative to a parent node. Getters
 * treat a missing node as empty text and map empty text to a default (false, 0 or
 * DateTime.MinValue). The numeric setters write zero as empty text, and the double setter also
 * writes NaN and infinity as empty, so these values read back as 0.
 */
using System;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace Lordenex.Xml
{
    internal class XmlHelper
    {
        public static bool GetNodeBoolValue(XmlNode parentNode, string nodePath)
        {
            string sValue = GetNodeStringValue(parentNode, nodePath);

            // bool.Parse accepts True or False in any letter case, which matches what the bool
            // SetNodeValue overload writes. Any other text throws FormatException.
            if (string.IsNullOrEmpty(sValue))
                return false;
            else
                return bool.Parse(sValue);
        }

        public static void SetNodeValue(XmlDocument doc, XmlNode parentNode, string nodePath, string value)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);

            if (node == null)
            {
                // The new element takes the text after the last backslash, or the whole path when
                // there is none, because LastIndexOf gives -1 and Substring(0) returns everything.
                // It is appended directly under parentNode, and no intermediate elements are
                // created.
                string newNodeName = nodePath.Substring(nodePath.LastIndexOf("\\") + 1);
                node = doc.CreateNode(XmlNodeType.Element, newNodeName, string.Empty);
                parentNode.AppendChild(node);
            }

            node.InnerText = value;
        }

        public static void SetNodeAttribute(XmlDocument doc, XmlNode parentNode, string nodePath, string attribName, string value)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);

            if (node == null)
            {
                string newNodeName = nodePath.Substring(nodePath.LastIndexOf("\\") + 1);
                node = doc.CreateNode(XmlNodeType.Element, newNodeName, string.Empty);
                parentNode.AppendChild(node);
            }

            // The attribute goes on the node that was found, or on the node created by the same
            // rule as in SetNodeValue.
            XmlAttribute attrib = doc.CreateAttribute(attribName);
            attrib.Value = value;
            node.Attributes.Append(attrib);
        }

        public static string GetNodeStringAttribute(XmlNode parentNode, string nodePath, string attribName)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);

            if (node == null)
                return string.Empty;
            else
                return node.Attributes[attribName]?.Value ?? string.Empty;
        }

        public static bool GetNodeBoolAttribute(XmlNode parentNode, string nodePath, string attribName)
        {
            // Unlike GetNodeBoolValue, empty text is not mapped to false here, so a missing node
            // or attribute makes bool.Parse throw.
            return bool.Parse(GetNodeStringAttribute(parentNode, nodePath, attribName));
        }

        public static void SetNodeValue(XmlDocument doc, XmlNode parentNode, string nodePath, bool value)
        {
            SetNodeValue(doc, parentNode, nodePath, value.ToString());
        }

        public static void SetNodeValue(XmlDocument doc, XmlNode parentNode, string nodePath, int value)
        {
            // Zero is written as empty text, which GetNodeIntValue reads back as 0.
            SetNodeValue(doc, parentNode, nodePath, value != 0 ? value.ToString() : string.Empty);
        }

        public static void SetNodeValue(XmlDocument doc, XmlNode parentNode, string nodePath, double value)
        {
            // Non-zero finite values are rounded to two decimals with a dot separator, e.g.
            // 3.14159 becomes "3.14", so any further precision is lost on a round trip.
            SetNodeValue(doc, parentNode, nodePath, double.IsNaN(value) || value == 0 || double.IsInfinity(value) ? string.Empty : value.ToString("0.00", CultureInfo.InvariantCulture));
        }

        public static string GetNodeStringValue(XmlNode parentNode, string nodePath)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);

            if (node == null)
                return string.Empty;
            else
                return node.InnerText;
        }

        public static int GetNodeIntValue(XmlNode parentNode, string nodePath)
        {
            string sValue = GetNodeStringValue(parentNode, nodePath);

            // int.Parse uses the current culture and throws on non-numeric or out-of-range text.
            return string.IsNullOrEmpty(sValue) ? 0 : int.Parse(sValue);
        }

        public static DateTime GetNodeDateTimeValue(XmlNode parentNode, string nodePath)
        {
            string sValue = GetNodeStringValue(parentNode, nodePath);

            if (string.IsNullOrEmpty(sValue))
                return new DateTime();
            else
            {
                DateTime sDateTimeValue;
                // Parsing uses the current culture. Text that fails to parse gives
                // DateTime.MinValue, the same as empty text, so callers cannot tell the two cases
                // apart.
                if (DateTime.TryParse(sValue, out sDateTimeValue))
                    return sDateTimeValue;
                else
                    return new DateTime();
            }
        }

        public static Decimal GetNodeDecValue(XmlNode parentNode, string nodePath)
        {
            string sValue = GetNodeStringValue(parentNode, nodePath);

            // Empty text yields 0, and any other text must parse in the invariant culture or
            // decimal.Parse throws.
            return string.IsNullOrEmpty(sValue) ? 0 : decimal.Parse(sValue, CultureInfo.InvariantCulture);
        }

        public static double GetNodeDoubleValue(XmlNode parentNode, string nodePath)
        {
            string sValue = GetNodeStringValue(parentNode, nodePath);

            // Parsing uses the invariant culture that SetNodeValue writes with.
            return string.IsNullOrEmpty(sValue) ? 0 : double.Parse(sValue, CultureInfo.InvariantCulture);
        }
    }

}
