/*
 * Holds the name and project id shared by all activity settings and writes and reads them as XML
 * child elements. Derived settings implement the full save, load, validation and store operations,
 * plus the lookups and renames of formatter ids, validation rule ids and script names.
 * SaveBaseToXml appends to an element the caller created and returns that same element.
 */
using CECommon.Interfaces;
using System;
using System.Collections.Generic;
using System.Xml;

namespace CECommon.Settings
{
    /// <summary>
    /// Base of the settings of an activity
    /// </summary>
    [Serializable]
    public abstract class SettingsProfile : ISettingsObject
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// ProjectId
        /// </summary>
        public Guid ProjectId { get; set; }

        /// <summary>
        /// SaveBaseToXml
        /// </summary>
        /// <returns></returns>
        public XmlElement SaveBaseToXml(XmlDocument xml, XmlElement xmlData)
        {
            var xmlChild = xml.CreateElement("Name");
            xmlChild.InnerText = Name;
            xmlData.AppendChild(xmlChild);

            xmlChild = xml.CreateElement("ProjectId");
            // Guid.ToString writes the default hyphenated form, which Guid.Parse in LoadGuid reads
            // back.
            xmlChild.InnerText = ProjectId.ToString();
            xmlData.AppendChild(xmlChild);

            return xmlData;
        }

        /// <summary>
        /// LoadBaseToXml
        /// </summary>
        /// <param name="xnMain"></param>
        public void LoadBaseToXml(XmlNode xnMain)
        {
            // Both elements are required: a missing Name or ProjectId throws, and ProjectId text
            // that is no Guid makes Guid.Parse throw.
            Name = SettingsLoader.LoadString(xnMain, "Name", false);
            ProjectId = SettingsLoader.LoadGuid(xnMain, "ProjectId", false);
        }

        public abstract XmlElement SaveToXml(XmlDocument xml);

        public abstract ISettingsObject LoadFromXml(XmlNode xnMain, bool optional);

        public abstract List<ValidateResult> Validate();

        public abstract void UpdateFromStored(RulePasteLogic logic);

        public abstract void StoreItems();

        public abstract void UnStoreItems();

        public abstract bool HasFormatterId(Guid id);

        public abstract void ReplaceFormatterId(Guid oldId, Guid newId);

        public abstract bool HasValidationRuleId(Guid id);

        public abstract void ReplaceValidationRuleId(Guid oldId, Guid newId);

        /// <summary>
        /// Returns a count, unlike the yes-or-no id checks above.
        /// </summary>
        public abstract int HasScriptCnt(string name);

        public abstract void ReplaceScript(string oldName, string newName);
    }
}
