/*
 * Static helpers that read and write typed values on nodes found by an XPath relative to a parent
 * node. Setters create a missing target element directly under the parent, while getters return
 * empty, zero, false or DateTime.MinValue when the node is missing. Numbers are written in a form
 * the matching getters read back: zero becomes empty text, and doubles use two decimals in the
 * invariant culture.
 */
using System;
using System.Xml;
using System.Globalization;

namespace Lordenex.Xml
{
    public class XmlHelper
    {
        public static bool GetNodeBoolValue(XmlNode parentNode, string nodePath)
        {
            string s = GetNodeStringValue(parentNode, nodePath);
            // Missing or empty text gives false. Any other text must be "True" or "False" in any
            // letter case, or Boolean.Parse throws.
            if (String.IsNullOrEmpty(s))
                return false;
            else
                return Boolean.Parse(s);
        }

        public static void SetNodeValue(XmlDocument doc, XmlNode parentNode, string nodePath, string value)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);
            if (node == null)
            {
                // The new element is named after the text after the last backslash; with no
                // backslash, LastIndexOf gives -1 and the whole path is used. For "a\b" a single
                // "b" element is appended to the parent, with no intermediate elements.
                string subNodePath = nodePath.Substring(nodePath.LastIndexOf(@"\") + 1);

                node = doc.CreateNode(XmlNodeType.Element, subNodePath, String.Empty);
                parentNode.AppendChild(node);
            }
            node.InnerText = value;
        }

        public static void SetNodeAttribute(XmlDocument doc, XmlNode parentNode, string nodePath, string attribName, string value)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);
            if (node == null)
            {
                string subNodePath = nodePath.Substring(nodePath.LastIndexOf(@"\") + 1);

                node = doc.CreateNode(XmlNodeType.Element, subNodePath, String.Empty);
                parentNode.AppendChild(node);
            }

            XmlAttribute attrib = doc.CreateAttribute(attribName);
            attrib.Value = value;

            // An attribute with the same name already on the node is replaced by this one.
            node.Attributes.Append(attrib);
        }

        public static string GetNodeStringAttribute(XmlNode parentNode, string nodePath, string attribName)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);
            if (node == null)
                return String.Empty;
            else
                return node.Attributes[attribName]?.Value ?? String.Empty;
        }

        public static bool GetNodeBoolAttribute(XmlNode parentNode, string nodePath, string attribName)
        {
            // An empty result from a missing node or attribute makes Boolean.Parse throw.
            return Boolean.Parse(GetNodeStringAttribute(parentNode, nodePath, attribName));
        }

        public static void SetNodeValue(XmlDocument doc, XmlNode parentNode, string nodePath, bool value)
        {
            // Writes "True" or "False", which GetNodeBoolValue parses back.
            SetNodeValue(doc, parentNode, nodePath, value.ToString());
        }

        public static void SetNodeValue(XmlDocument doc, XmlNode parentNode, string nodePath, int value)
        {
            // Writes 5 as "5" and 0 as empty text, which GetNodeIntValue reads back as 0.
            SetNodeValue(doc, parentNode, nodePath, (value != 0 ? value.ToString() : String.Empty));
        }

        public static void SetNodeValue(XmlDocument doc, XmlNode parentNode, string nodePath, double value)
        {
            // NaN, infinity and zero are written as empty text. For example, 3.14159 becomes
            // "3.14" and 1234.5 becomes "1234.50", always with a dot.
            SetNodeValue(doc, parentNode, nodePath, ((!double.IsNaN(value) && value != 0 && !double.IsInfinity(value)) ? value.ToString("0.00", CultureInfo.InvariantCulture) : String.Empty));
        }

        public static string GetNodeStringValue(XmlNode parentNode, string nodePath)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);
            // A missing node and an empty node both give an empty string, so callers cannot tell
            // them apart.
            if (node == null)
                return String.Empty;
            else
                return node.InnerText;
        }

        public static int GetNodeIntValue(XmlNode parentNode, string nodePath)
        {
            string s = GetNodeStringValue(parentNode, nodePath);
            // Non-numeric text makes int.Parse throw.
            return (String.IsNullOrEmpty(s) ? 0 : int.Parse(s));
        }

        public static DateTime GetNodeDateTimeValue(XmlNode parentNode, string nodePath)
        {
            string s = GetNodeStringValue(parentNode, nodePath);
            if (String.IsNullOrEmpty(s))
                return DateTime.MinValue;
            else
            {
                DateTime result;
                // Parses with the current culture. Unparsable text gives DateTime.MinValue instead
                // of throwing.
                if (DateTime.TryParse(s, out result))
                    return result;
                else
                    return DateTime.MinValue;
            }
        }

        public static decimal GetNodeDecValue(XmlNode parentNode, string nodePath)
        {
            string s = GetNodeStringValue(parentNode, nodePath);
            // Parses with the invariant culture, the format used for doubles on write.
            return (String.IsNullOrEmpty(s) ? decimal.Zero : decimal.Parse(s, CultureInfo.InvariantCulture));
        }

        public static double GetNodeDoubleValue(XmlNode parentNode, string nodePath)
        {
            string s = GetNodeStringValue(parentNode, nodePath);
            // Parses with the invariant culture, so a "0.00" value written by SetNodeValue reads
            // back the same wherever the comma is the decimal separator.
            return (String.IsNullOrEmpty(s) ? 0 : double.Parse(s, CultureInfo.InvariantCulture));
        }
    }
}
