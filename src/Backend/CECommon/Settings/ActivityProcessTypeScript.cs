using System;
using System.Xml;

namespace CECommon.Settings
{
    /// <summary>
    /// A process type running a script class
    /// </summary>
    [Serializable]
    public abstract class ActivityProcessTypeScript : ActivityProcessType
    {
        /// <summary>
        /// ScriptClass
        /// </summary>
        public string ScriptClass { get; set; }

        /// <summary>
        /// SaveToXml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public override XmlElement SaveToXml(XmlDocument xml)
        {
            var xmlData = base.SaveToXml(xml);

            var xmlChild = xml.CreateElement("ScriptClass");
            xmlChild.InnerText = ScriptClass;
            xmlData.AppendChild(xmlChild);

            return xmlData;
        }

        /// <summary>
        /// LoadFromXml
        /// </summary>
        /// <param name="xnMain"></param>
        /// <returns></returns>
        public override ActivityProcessType LoadFromXml(XmlNode xnMain, bool optional)
        {
            ScriptClass = SettingsLoader.LoadString(xnMain, "ScriptClass", optional);
            return this;
        }
    }
}
