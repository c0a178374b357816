/*
 * Settings profile for a flow condition: a description plus an ordered list of routes, whose order
 * decides which route the condition handler picks. Saving and loading write the base profile data,
 * then the description, then each route under a Routes element. Loading replaces the route list
 * and adds a default Yes/No pair when the saved data has no routes. Validation, script lookup and
 * renaming, formatter and validation-rule id checks, and the store/paste steps are each applied to
 * every route.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CEActCondition.Settings
{
    [Serializable]
    public class FlowConditionSettings : SettingsProfile
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FlowConditionSettings()
        {
        }

        /// <summary>
        /// Routes
        /// </summary>
        public List<FlowConditionRoute> Routes { get; set; } = new List<FlowConditionRoute>();

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// SaveToXml
        /// </summary>
        /// <returns></returns>
        public override XmlElement SaveToXml(System.Xml.XmlDocument xml)
        {
            // The root element is named after the runtime type's full name, so a subclass saves
            // under its own name.
            XmlElement xmlData = xml.CreateElement(this.GetType().FullName);
            // SaveBaseToXml returns the element that the remaining children are added to.
            xmlData = base.SaveBaseToXml(xml, xmlData);

            var xmlChild = xml.CreateElement("Description");
            xmlChild.InnerText = Description;
            xmlData.AppendChild(xmlChild);

            // Routes are written in list order; reading them back in that order keeps evaluation
            // priority.
            xmlChild = xml.CreateElement("Routes");
            foreach (var r in Routes)
            {
                xmlChild.AppendChild(r.SaveToXml(xml));
            }
            xmlData.AppendChild(xmlChild);

            return xmlData;
        }

        /// <summary>
        /// LoadFromXml
        /// </summary>
        /// <param name="xnMain"></param>
        /// <returns></returns>
        public override ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            // Only the element list "Routes/FlowConditionRoute" is read below, so routes saved
            // under any other element name are not loaded.
            base.LoadBaseToXml(xnMain);

            Description = SettingsLoader.LoadString(xnMain, "Description", optional);

            XmlNodeList nodes;
            nodes = xnMain.SelectNodes("Routes/FlowConditionRoute");
            // The list is cleared first so loading into an existing instance does not append to
            // old routes.
            Routes.Clear();

            foreach (XmlNode node in nodes)
            {
                var route = new FlowConditionRoute();
                Routes.Add(route.LoadFromXml(node, optional));
            }

            // With no routes in the XML, two routes named Yes and No are added. Each has a fresh
            // Id and no type object.
            if (Routes.Any() == false)
            {
                Routes.Add(new FlowConditionRoute() { Name ="Yes", DisplayName = "Y"});
                Routes.Add(new FlowConditionRoute() { Name = "No", DisplayName = "N" });
            }

            return this;
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        public override List<ValidateResult> Validate()
        {
            var validateResult = new List<ValidateResult>();

            foreach (var route in Routes)
            {
                
                var actResList = route.Validate();
                foreach (var actRes in actResList)
                {
                    // Adds the route name before the prefix added by the route, for example "Yes:
                    // Conditional execution: Extractionfield has no valid field set".
                    actRes.ErrString = route.Name + ": " +  actRes.ErrString;
                    validateResult.Add(actRes);
                }
            }

            return validateResult;
        }

        /// <summary>
        /// UpdateFromStored
        /// </summary>
        public override void UpdateFromStored(RulePasteLogic logic)
        {
            foreach (var route in this.Routes)
            {
                route.UpdateFromStored(logic);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void StoreItems()
        {
            foreach (var route in this.Routes)
            {
                route.StoreItems();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public override void UnStoreItems()
        {
            foreach (var route in this.Routes)
            {
                route.UnStoreItems();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool HasFormatterId(Guid id)
        {
            // True when at least one route's field check refers to this formatter id.
            return Routes.Any(p => p.HasFormatterId(id));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        public override void ReplaceFormatterId(Guid oldId, Guid newId)
        {
            // Every route is asked; only field-check routes holding oldId change.
            Routes.ForEach(p => p.ReplaceFormatterId(oldId, newId));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool HasValidationRuleId(Guid id)
        {
            return Routes.Any(p => p.HasValidationRuleId(id));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        public override void ReplaceValidationRuleId(Guid oldId, Guid newId)
        {
            Routes.ForEach(p => p.ReplaceValidationRuleId(oldId, newId));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override int HasScriptCnt(string name)
        {
            var cnt = 0;
            foreach (var route in Routes)
            {
                // Total script references; for example two routes using the same script class give
                // 2.
                cnt += route.HasScriptCnt(name);
            }
            return cnt;
        }

       /// <summary>
       /// 
       /// </summary>
       /// <param name="oldName"></param>
       /// <param name="newName"></param>
        public override void ReplaceScript(string oldName, string newName)
        {
            Routes.ForEach(p => p.ReplaceScript(oldName, newName));
        }
    }
}
