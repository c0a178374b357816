using System;
using System.Xml;

namespace CECommon.Settings
{
    /// <summary>
    /// Reads the child elements of a settings node
    /// </summary>
    public static class SettingsLoader
    {
        /// <summary>
        /// LoadString
        /// </summary>
        /// <returns>null when an optional element is missing</returns>
        public static string LoadString(XmlNode node, string name, bool optional)
        {
            var child = node.SelectSingleNode(name);
            if (child == null && !optional)
            {
                throw new Exception("Settings element '" + name + "' is missing in '" + node.Name + "'");
            }
            return child?.InnerText;
        }

        /// <summary>
        /// LoadInteger
        /// </summary>
        /// <returns>0 when an optional element is missing</returns>
        public static int LoadInteger(XmlNode node, string name, bool optional)
        {
            var text = LoadString(node, name, optional);
            return text == null ? 0 : int.Parse(text);
        }

        /// <summary>
        /// LoadGuid
        /// </summary>
        /// <returns>Guid.Empty when an optional element is missing</returns>
        public static Guid LoadGuid(XmlNode node, string name, bool optional)
        {
            var text = LoadString(node, name, optional);
            return text == null ? Guid.Empty : Guid.Parse(text);
        }
    }
}
