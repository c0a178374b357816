using System;
using System.Xml;

namespace CECommon.Settings
{
    /// <summary>
    /// A process type on an extraction field
    /// </summary>
    [Serializable]
    public abstract class ActivityProcessTypeField : ActivityProcessType
    {
        /// <summary>
        /// ExtractionFieldName
        /// </summary>
        public string ExtractionFieldName { get; set; }

        /// <summary>
        /// SaveToXml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public override XmlElement SaveToXml(XmlDocument xml)
        {
            var xmlData = base.SaveToXml(xml);

            var xmlChild = xml.CreateElement("ExtractionFieldName");
            xmlChild.InnerText = ExtractionFieldName;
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
            ExtractionFieldName = SettingsLoader.LoadString(xnMain, "ExtractionFieldName", optional);
            return this;
        }
    }
}
