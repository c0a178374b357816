/*
 * Holds one outgoing route of a flow condition: its identity and names, its condition type, and
 * the matching type object (none for AlwaysTrue, a field check for ValidateField, a script
 * reference for ExecuteScript). UpdateFlowConditionType keeps the type and the type object in
 * step, and XML loading relies on it to create the right object before that object reads its own
 * settings. The remaining methods pass validation, script renaming, id replacement and the
 * store/paste steps on to the type object, or answer for it when it is absent.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using System;
using System.Collections.Generic;
using System.Xml;

namespace CEActCondition.Settings
{
    /// <summary>
    /// FlowConditionRoute
    /// </summary>
    [Serializable]
    public class FlowConditionRoute
    {
        /// <summary>
        /// FlowConditionRoute
        /// </summary>
        public FlowConditionRoute()
        {
            // Each new route gets a unique Id; LoadFromXml replaces it with the saved one.
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// FlowConditionType
        /// </summary>
        public FlowConditionTypes FlowConditionType { get; set; }

        /// <summary>
        /// UpdateFlowConditionType
        /// </summary>
        /// <param name="type"></param>
        /// <exception cref="Exception"></exception>
        public void UpdateFlowConditionType(FlowConditionTypes type)
        {
            // Setting the current type again keeps the existing type object and its settings; only
            // a real change replaces it with a fresh, empty one.
            if (type == FlowConditionType)
                return;

            FlowConditionType = type;

            // The type object must match the type, because the handler and
            // HasScriptCnt/ReplaceScript cast it to the class for that type.
            switch (type)
            {
                case FlowConditionTypes.AlwaysTrue:
                    FlowConditionTypeObject = null;
                    break;
                case FlowConditionTypes.ValidateField:
                    FlowConditionTypeObject = new FlowConditionTypeField();
                    break;
                case FlowConditionTypes.ExecuteScript:
                    FlowConditionTypeObject = new FlowConditionTypeScript();
                    break;
                default:
                    // FlowConditionType has already been set to the unknown value before this
                    // throws, so the route is left with its previous type object.
                    throw new Exception("Unknown activity condition type: " + type.ToString());

            }
        }

        /// <summary>
        /// FlowConditionTypeObject
        /// </summary>
        public ActivityProcessType FlowConditionTypeObject { get; set; }//either extraction or script

        /// <summary>
        /// ActivityConditionTypeString
        /// </summary>
        public string ActivityConditionTypeString
        {
            get
            {
                return FlowConditionType.ToString();
            }
            set
            {
                // This setter changes FlowConditionType directly without UpdateFlowConditionType,
                // so FlowConditionTypeObject is not replaced. Enum.Parse throws for a name that is
                // not a member.
                this.FlowConditionType = (FlowConditionTypes)Enum.Parse(typeof(FlowConditionTypes), value);
            }
        }

        /// <summary>
        /// SaveToXml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public XmlElement SaveToXml(XmlDocument xml)
        {
            var xmlData = xml.CreateElement("FlowConditionRoute");

            var xmlChild = xml.CreateElement("FlowConditionType");
            // The type is saved as its integer value, so enum member values must stay stable for
            // saved settings to load.
            xmlChild.InnerText = ((int)this.FlowConditionType).ToString();
            xmlData.AppendChild(xmlChild);

            xmlChild = xml.CreateElement("Name");
            xmlChild.InnerText = this.Name;
            xmlData.AppendChild(xmlChild);

            xmlChild = xml.CreateElement("DisplayName");
            xmlChild.InnerText = this.DisplayName;
            xmlData.AppendChild(xmlChild);

            xmlChild = xml.CreateElement("Description");
            xmlChild.InnerText = this.Description;
            xmlData.AppendChild(xmlChild);

            xmlChild = xml.CreateElement("Id");
            xmlChild.InnerText = this.Id.ToString();
            xmlData.AppendChild(xmlChild);

            // AlwaysTrue routes have no type object and write nothing here; every other type must
            // have one, or this line throws.
            if (this.FlowConditionType != FlowConditionTypes.AlwaysTrue)
            {
                xmlData.AppendChild(this.FlowConditionTypeObject.SaveToXml(xml));
            }
            return xmlData;
        }

        /// <summary>
        /// LoadFromXml
        /// </summary>
        /// <param name="xnMain"></param>
        /// <returns></returns>
        public FlowConditionRoute LoadFromXml(XmlNode xnMain, bool optional)
        {
            // Runs first so the type object exists before its settings are read below.
            this.UpdateFlowConditionType((FlowConditionTypes)SettingsLoader.LoadInteger(xnMain, "FlowConditionType", optional));
            Name = SettingsLoader.LoadString(xnMain, "Name", optional);
            DisplayName = SettingsLoader.LoadString(xnMain, "DisplayName", optional);
            Description = SettingsLoader.LoadString(xnMain, "Description", optional);
            // Replaces the Id made by the constructor, so the Id stays the same across a save and
            // load.
            this.Id = SettingsLoader.LoadGuid(xnMain, "Id", optional);

            if (this.FlowConditionType != FlowConditionTypes.AlwaysTrue)
            {
                // Reads the child element named ActivityProcessType, which must match the name the
                // type object writes when saving.
                this.FlowConditionTypeObject.LoadFromXml(xnMain.SelectSingleNode("ActivityProcessType"), optional);
            }
            return this;
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        public List<ValidateResult> Validate()
        {
            var validateResult = new List<ValidateResult>();

            // A route with no type object produces no validation messages.
            if (this.FlowConditionTypeObject != null)
            {
                validateResult.AddRange(this.FlowConditionTypeObject.Validate());

                foreach (var valRes in validateResult)
                {
                    // Prefix example: "Extractionfield validation rule must be set" becomes
                    // "Conditional execution: Extractionfield validation rule must be set".
                    valRes.ErrString = "Conditional execution: " + valRes.ErrString;
                }
            }

            return validateResult;
        }


        /// <summary>
        /// HasScript
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int HasScriptCnt(string name)
        {
            var cnt = 0;

            // The result is 0 or 1, since a route references at most one script class; the
            // settings class adds these up over all routes.
            if (FlowConditionType == FlowConditionTypes.ExecuteScript)
            {
                // Class names are compared ignoring case, so "MyCheck" counts for "mycheck".
                if ((FlowConditionTypeObject as FlowConditionTypeScript).ScriptClass.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    cnt = cnt + 1;
                }
            }
            return cnt;
        }

        /// <summary>
        /// ReplaceScript
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        public void ReplaceScript(string oldName, string newName)
        {
            if (FlowConditionType == FlowConditionTypes.ExecuteScript)
            {
                // Only a route whose script class equals oldName, ignoring case, is renamed; other
                // routes are left unchanged.
                if ((FlowConditionTypeObject as FlowConditionTypeScript).ScriptClass.Equals(oldName, StringComparison.InvariantCultureIgnoreCase))
                {
                    (FlowConditionTypeObject as FlowConditionTypeScript).ScriptClass = newName;
                }
            }
        }

        /// <summary>
        /// StoreItems
        /// </summary>
        public void StoreItems()
        {
            // AlwaysTrue routes have no type object, so these store/paste steps do nothing for
            // them.
            this.FlowConditionTypeObject?.StoreItems();
        }

        /// <summary>
        /// UnStoreItems
        /// </summary>
        public void UnStoreItems()
        {
            this.FlowConditionTypeObject?.UnStoreItems();
        }

        /// <summary>
        /// UpdateFromStored
        /// </summary>
        public void UpdateFromStored(RulePasteLogic logic)
        {
            this.FlowConditionTypeObject?.UpdateFromStored(logic);
        }


        /// <summary>
        /// HasValidationRuleId
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasValidationRuleId(Guid id)
        {
            // For routes that are not field checks the left side is null, which never equals a
            // Guid, so the result is false.
            return (FlowConditionTypeObject as FlowConditionTypeField)?.ValidationRuleId == id;
        }

        /// <summary>
        /// HasFormatterId
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasFormatterId(Guid id)
        {
            return (FlowConditionTypeObject as FlowConditionTypeField)?.FormatterId == id;
        }

        /// <summary>
        /// ReplaceValidationRuleId
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        public void ReplaceValidationRuleId(Guid oldId, Guid newId)
        {
            // The field type's id setter ignores Guid.Empty, so replacing with an empty newId
            // leaves oldId in place.
            if ((FlowConditionTypeObject as FlowConditionTypeField)?.ValidationRuleId == oldId)
                (FlowConditionTypeObject as FlowConditionTypeField).ValidationRuleId = newId;
        }

        /// <summary>
        /// ReplaceFormatterId
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        public void ReplaceFormatterId(Guid oldId, Guid newId)
        {
            // Same rule as for validation rules: only field-check routes that currently hold oldId
            // change.
            if ((FlowConditionTypeObject as FlowConditionTypeField)?.FormatterId == oldId)
                (FlowConditionTypeObject as FlowConditionTypeField).FormatterId = newId;
        }
    }

}
