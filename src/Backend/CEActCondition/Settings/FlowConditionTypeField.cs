/*
 * Field-check condition for a route: names an extracted field and refers by id to a validation
 * rule and an optional formatter kept in global collections. Each object property resolves its id
 * through the collection on every get, unless a stored copy is present, which then takes priority.
 * StoreItems captures the resolved rule and formatter as stored copies, UpdateFromStored adds them
 * to or replaces them in the global collections according to the paste logic and takes their ids,
 * and UnStoreItems drops the copies so that lookups go back to the ids. Validate reports a missing
 * field name, a missing validation rule, and ids whose objects cannot be found.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using System;
using System.Collections.Generic;
using System.Xml;

namespace CEActCondition.Settings
{
    /// <summary>
    /// FlowConditionTypeField
    /// cannot be serialized because of references
    /// </summary>
    [Serializable]
    public class FlowConditionTypeField : ActivityProcessTypeField
    {
 
        /// <summary>
        /// Guid.Empty in either field means nothing is referenced; the object getters then return
        /// null.
        /// </summary>
        Guid validationRuleId;
        Guid formatterId;

        /// <summary>
        /// ValidationRuleId
        /// </summary>
        public Guid ValidationRuleId
        {
            get
            {
                return validationRuleId; 
            }
            set
            {
                // Assigning Guid.Empty through this property is ignored, so a loaded empty id
                // keeps the current value. Clearing is done by setting ValidationRule to null.
                if (value.Equals(Guid.Empty) == false)
                {
                    validationRuleId = value;
                }
            }
        }

        /// <summary>
        /// ValidationRule
        /// </summary>
        public ValidationRuleBase ValidationRule
        {
            get
            {
                // A stored rule, set by StoreItems, wins over the id lookup until UnStoreItems
                // clears it.
                if (StoredValidationRule != null)//test only
                    return StoredValidationRule;
                
                // The rule is looked up in the global collection on each get, so changes to the
                // collection show without reloading these settings.
                return (validationRuleId.Equals(Guid.Empty)) ? null : ValidationRulesCollection.GetItem(validationRuleId);
            }
            set
            {
                // Unlike the id setter, this path can reset the id to Guid.Empty.
                if (value == null)
                {
                    this.validationRuleId = Guid.Empty;
                }
                else
                {
                    this.validationRuleId = value.Id;
                }
            }
        }

        /// <summary>
        /// FormatterId
        /// </summary>
        public Guid FormatterId
        {
            get { return formatterId; }
            set
            {
                if (value.Equals(Guid.Empty) == false)
                {
                    formatterId = value;
                }
            }
        }

        /// <summary>
        /// Formatter
        /// </summary>
        public FieldFormatterBase Formatter
        {
            get
            {
                if (StoredFieldFormatter != null)//test only
                    return StoredFieldFormatter;
                // The formatter is resolved like the validation rule: stored copy first, then
                // global lookup, and null when no id is set.
                return (formatterId.Equals(Guid.Empty)) ? null : FieldFormattersCollection.GetItem(formatterId);
            }
            set
            {
                if (value == null)
                {
                    formatterId = Guid.Empty;
                }
                else
                {
                    this.formatterId = value.Id;
                }
            }
        }

        /// <summary>
        /// SaveToXml
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public override XmlElement SaveToXml(System.Xml.XmlDocument xml)
        {
            // The base class writes the shared field settings first; the two ids are added to its
            // element.
            var xmlData = base.SaveToXml(xml);

            var xmlChild = xml.CreateElement("ValidationRuleId");
            xmlChild.InnerText = ValidationRuleId.ToString();
            xmlData.AppendChild(xmlChild);

            xmlChild = xml.CreateElement("FormatterId");
            xmlChild.InnerText = FormatterId.ToString();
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
            base.LoadFromXml(xnMain, optional);
            // Loaded ids go through the property setters, so an empty id in the XML does not clear
            // a value already set.
            ValidationRuleId = SettingsLoader.LoadGuid(xnMain, "ValidationRuleId", optional);
            FormatterId = SettingsLoader.LoadGuid(xnMain, "FormatterId", optional);
            return this;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override List<ValidateResult> Validate()
        {
            var validateResult = new List<ValidateResult>();

            if (string.IsNullOrWhiteSpace(ExtractionFieldName))
            {
                validateResult.Add(new ValidateResult("Extractionfield has no valid field set"));
            }

            // A formatter is optional; a message is produced only when an id is set but no
            // formatter resolves.
            if (FormatterId.Equals(Guid.Empty) == false && (this.Formatter == null))
            {
                validateResult.Add(new ValidateResult("Extractionfield formatter was set but does not exist"));
            }

            if (ValidationRuleId.Equals(Guid.Empty) == false)
            {
                if ((this.ValidationRule == null))
                {
                    validateResult.Add(new ValidateResult("Extractionfield validation rule was set but does not exist"));
                }
            }
            else
            {
                // A field check without a validation rule is reported, and the handler would never
                // match such a route.
                validateResult.Add(new ValidateResult("Extractionfield validation rule must be set"));
            }

            return validateResult;
        }

        /// <summary>
        /// StoredValidationRule
        /// </summary>
        internal ValidationRuleBase StoredValidationRule { get; set; }

        /// <summary>
        /// StoredFieldFormatter
        /// </summary>
        internal FieldFormatterBase StoredFieldFormatter { get; set; }

        /// <summary>
        /// StoreItems
        /// </summary>
        public override void StoreItems()
        {
            // Both getters are used here, so a call while stored copies exist stores those same
            // instances again.
            if (ValidationRule != null)
            {
                this.StoredValidationRule = ValidationRule;
                StoredValidationRule.StoreItems();
            }

            if (Formatter != null)
            {
                this.StoredFieldFormatter = Formatter;
                StoredFieldFormatter.StoreItems();
            }
        }

        /// <summary>
        /// UnStoreItems
        /// </summary>
        public override void UnStoreItems()
        {
            // Each stored item releases its own stored data before it is dropped here.
            if (StoredValidationRule != null)
            {
                StoredValidationRule.UnStoreItems();
                StoredValidationRule = null;
            }

            if (StoredFieldFormatter != null)
            {
                StoredFieldFormatter.UnStoreItems();
                StoredFieldFormatter = null;
            }
        }

        /// <summary>
        /// UpdateFromStored
        /// </summary>
        /// <param name="logic"></param>
        public override void UpdateFromStored(RulePasteLogic logic)
        {
            if (StoredValidationRule != null)
            {
                // Acts only on a rule captured by an earlier StoreItems; with nothing stored this
                // block is skipped.
                switch (logic)
                {
                    case RulePasteLogic.AddAlways:

                        // The rule is added to the global collection and the route takes its Id.
                        ValidationRulesCollection.AddItemGlobal(StoredValidationRule, false);
                        ValidationRuleId = StoredValidationRule.Id;
                        break;

                    case RulePasteLogic.AddNew:

                        // The second argument is true here; the existing comment marks it as
                        // adding with a new id, and that Id is then taken by this route.
                        ValidationRulesCollection.AddItemGlobal(StoredValidationRule, true);//add with new id
                        ValidationRuleId = StoredValidationRule.Id;
                        break;

                    case RulePasteLogic.Replace:

                        // Replace writes the stored rule over the global entry and keeps the
                        // current ValidationRuleId.
                        ValidationRulesCollection.ReplaceItemGlobal(StoredValidationRule);
                        break;

                    default:
                        break;
                }

                // The stored rule then processes its own stored items with the same paste logic.
                StoredValidationRule.UpdateFromStored(logic);
            }

            // The formatter follows the same three paste cases as the validation rule above.
            if (StoredFieldFormatter != null)
            {
                switch (logic)
                {
                    case RulePasteLogic.AddAlways:

                        FieldFormattersCollection.AddItemGlobal(StoredFieldFormatter, false);
                        FormatterId = StoredFieldFormatter.Id;
                        break;

                    case RulePasteLogic.AddNew:

                        FieldFormattersCollection.AddItemGlobal(StoredFieldFormatter, true);//add with new id
                        FormatterId = StoredFieldFormatter.Id;
                        break;

                    case RulePasteLogic.Replace:

                        FieldFormattersCollection.ReplaceItemGlobal(StoredFieldFormatter);
                        break;

                    default:
                        break;
                }

                StoredFieldFormatter.UpdateFromStored(logic);
            }
        }

    }
}
