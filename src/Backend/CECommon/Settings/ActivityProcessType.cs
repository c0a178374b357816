using System;
using System.Collections.Generic;
using System.Xml;

namespace CECommon.Settings
{
    /// <summary>
    /// Base of the settings of a process type
    /// </summary>
    [Serializable]
    public abstract class ActivityProcessType
    {
        /// <summary>
        /// SaveToXml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public virtual XmlElement SaveToXml(XmlDocument xml)
        {
            return xml.CreateElement("ActivityProcessType");
        }

        /// <summary>
        /// LoadFromXml
        /// </summary>
        /// <param name="xnMain"></param>
        /// <returns></returns>
        public virtual ActivityProcessType LoadFromXml(XmlNode xnMain, bool optional)
        {
            return this;
        }

        public abstract List<ValidateResult> Validate();

        public abstract void StoreItems();

        public abstract void UnStoreItems();

        public abstract void UpdateFromStored(RulePasteLogic logic);
    }
}
