/*
 * Script condition for a route: ScriptClass names a script class in the project's scripting
 * solution, kept in the FlowConditions folder. Validate requires a class name and, in the designer
 * only, checks that the class exists. StoreItems reads the script's text into StoredScript,
 * UpdateFromStored writes that text back to the scripting solution according to the paste logic,
 * and UnStoreItems clears it.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CEScripting;
using System;
using System.Collections.Generic;

namespace CEActCondition.Settings
{
    /// <summary>
    /// referencing a a assembly class
    /// can be serialized because no references are used
    /// </summary>
    [Serializable]
    public class FlowConditionTypeScript : ActivityProcessTypeScript
    {
        /// <summary>
        /// Folder in the scripting solution where flow condition scripts are read and written.
        /// </summary>
        public const string FolderName = "FlowConditions";

        //just default name when add 
        public const string DefaultName = "SampleFlowCondition";

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        public override List<ValidateResult> Validate()
        {
            var validateResult = new List<ValidateResult>();

            if (string.IsNullOrWhiteSpace(this.ScriptClass))
            {
                validateResult.Add(new ValidateResult("Flow condition script class cannot be empty"));
            }

            // The existence check runs only when the executing assembly is the designer, and it is
            // reported with low weight.
            if (Global.ExecutingAssembly == ExecutingAssembly.Designer && !CEScripting.Scripting.ClassNameExists(this.ScriptClass))
            {
                validateResult.Add(new ValidateResult("Flow condition script class is selected but cannot be found in the script solution.", ValidateResult.Weights.Low));
            }

            return validateResult;
        }

        /// <summary>
        /// 
        /// </summary>
        public string StoredScript { get; set; }

        /// <summary>
        /// StoreItems
        /// </summary>
        public override void StoreItems()
        {
            // Captures the current text of the script document so it can be added to or written
            // over a scripting solution later.
            StoredScript = Scripting.DocumentLoadAndGetText(this.ScriptClass, FlowConditionTypeScript.FolderName, "", true, true);
        }

        /// <summary>
        /// UnStoreItems
        /// </summary>
        public override void UnStoreItems()
        {
            this.StoredScript = null;
        }

        /// <summary>
        /// UpdateFromStored
        /// </summary>
        /// <param name="logic"></param>
        public override void UpdateFromStored(RulePasteLogic logic)
        {
            switch (logic)
            {
                case RulePasteLogic.AddAlways:

                    CEScripting.Scripting.AddDocument(FolderName, this.ScriptClass, this.StoredScript, false, true);
                    break;

                case RulePasteLogic.AddNew:

                    // The class name returned by AddDocument replaces ScriptClass, so the route
                    // then points at the newly added document.
                    this.ScriptClass = CEScripting.Scripting.AddDocument(FolderName, this.ScriptClass, this.StoredScript, true, true);//updates de script class name
                    break;

                case RulePasteLogic.Replace:

                    // Writes the stored text over the existing document with the same class name.
                    CEScripting.Scripting.OverwriteDocument(FolderName, this.ScriptClass, this.StoredScript);
                    break;

                default:
                    break;
            }
        }
    }
}
