/*
 * Reads and writes typed values in XML elements found by an XPath relative to a parent node. Every
 * value getter goes through GetNodeStringValue, which turns a missing element into an empty
 * string, and each typed getter maps empty to a default: false, 0, DateTime.MinValue or zero. The
 * SetNodeValue overloads format their value and pass it to the string overload, which creates the
 * element when the path finds nothing. Zero numbers are written as blank, and blank reads back as
 * zero, so zero round-trips.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    class XmlHelper
    {
        public static bool GetNodeBoolValue(XmlNode parentNode, string nodePath)
        {
            string value = GetNodeStringValue(parentNode, nodePath);
            if (string.IsNullOrEmpty(value)) return false;
            // Boolean.Parse accepts "True" or "False" in any case and throws a FormatException on
            // anything else, such as "1".
            return Boolean.Parse(value);
        }

        public static void SetNodeValue(XmlNode parentNode, string nodePath, string value)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);
            if (node == null)
            {
                // The name is the text after the last backslash, for example "A\B" gives "B". With
                // no backslash, LastIndexOf returns -1, so the whole path is used.
                string nodeName = nodePath.Substring(nodePath.LastIndexOf("\\") + 1);
                node = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element, nodeName, string.Empty);
                // The new element always goes directly under parentNode, whatever levels the path
                // names.
                parentNode.AppendChild(node);
            }
            node.InnerText = value;
        }

        public static void SetNodeAttribute(XmlNode parentNode, string nodePath, string attribName, string value)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);
            if (node == null)
            {
                string nodeName = nodePath.Substring(nodePath.LastIndexOf("\\") + 1);
                node = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element, nodeName, string.Empty);
                parentNode.AppendChild(node);
            }
            XmlAttribute attrib = parentNode.OwnerDocument.CreateAttribute(attribName);
            attrib.Value = value;
            // XmlAttributeCollection.Append replaces an existing attribute of the same name
            // instead of adding a duplicate.
            node.Attributes.Append(attrib);
        }

        public static string GetNodeStringAttribute(XmlNode parentNode, string nodePath, string attribName)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);
            // A missing node or attribute gives an empty string.
            if (node == null) return string.Empty;
            else return node.Attributes[attribName]?.Value ?? string.Empty;
        }

        public static bool GetNodeBoolAttribute(XmlNode parentNode, string nodePath, string attribName)
        {
            // Unlike GetNodeBoolValue, this has no empty check, so a missing node or attribute
            // makes bool.Parse throw a FormatException.
            return bool.Parse(GetNodeStringAttribute(parentNode, nodePath, attribName));
        }

        /// <summary>Writes a bool value to the NAV XML as its text form.</summary>
        public static void SetNodeValue(XmlNode parentNode, string nodePath, bool value)
        {
            // bool.ToString gives "True" or "False", which GetNodeBoolValue reads back.
            SetNodeValue(parentNode, nodePath, value.ToString());
        }

        /// <summary>Ints are special, a value of zero is set to blank. This method includes this logic to write an int value to the NAV XML.</summary>
        public static void SetNodeValue(XmlNode parentNode, string nodePath, int value)
        {
            SetNodeValue(parentNode, nodePath, value == 0 ? string.Empty : value.ToString());
        }

        /// <summary>Decimals and doubles are special, they need to be rounded to 2 decimals. This method includes this logic to write an double value to the NAV XML.</summary>
        public static void SetNodeValue(XmlNode parentNode, string nodePath, double value)
        {
            // With the invariant culture the separator is always a dot: 3.14159 becomes "3.14" and
            // 2.5 becomes "2.50". NaN, infinity and zero are all written as blank.
            SetNodeValue(parentNode, nodePath, double.IsNaN(value) || value == 0 || double.IsInfinity(value) ? string.Empty : value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        }

        public static string GetNodeStringValue(XmlNode parentNode, string nodePath)
        {
            XmlNode node = parentNode.SelectSingleNode(nodePath);
            // InnerText joins the text of all descendants of the found node.
            if (node == null) return string.Empty;
            else return node.InnerText;
        }

        public static int GetNodeIntValue(XmlNode parentNode, string nodePath)
        {
            string value = GetNodeStringValue(parentNode, nodePath);
            // int.Parse uses the current culture and throws on non-numeric text.
            return String.IsNullOrEmpty(value) ? 0 : int.Parse(value);
        }

        public static DateTime GetNodeDateTimeValue(XmlNode parentNode, string nodePath)
        {
            string value = GetNodeStringValue(parentNode, nodePath);
            // TryParse uses the current culture. Text that can't be parsed and a missing value
            // both give DateTime.MinValue, so callers can't tell them apart.
            if (String.IsNullOrEmpty(value)) return DateTime.MinValue;
            else
            {
                DateTime result;
                if (DateTime.TryParse(value, out result)) return result;
                else return DateTime.MinValue;
            }
        }

        public static decimal GetNodeDecValue(XmlNode parentNode, string nodePath)
        {
            string value = GetNodeStringValue(parentNode, nodePath);
            // The invariant culture makes "12.50" parse the same way on any machine, which matches
            // the format the double writer produces.
            return String.IsNullOrEmpty(value) ? decimal.Zero : decimal.Parse(value, CultureInfo.InvariantCulture);
        }

        public static double GetNodeDoubleValue(XmlNode parentNode, string nodePath)
        {
            string value = GetNodeStringValue(parentNode, nodePath);
            return String.IsNullOrEmpty(value) ? 0 : double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
