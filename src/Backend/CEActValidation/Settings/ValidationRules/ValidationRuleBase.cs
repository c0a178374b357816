using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEActExtraction.Settings;
using System;
using System.Threading;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// Base of the validation rules of a project
    /// </summary>
    [Serializable]
    public abstract class ValidationRuleBase
    {
        /// <summary>
        /// ValidationRuleBase
        /// </summary>
        protected ValidationRuleBase()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        /// <summary>
        /// Execute
        /// </summary>
        /// <returns></returns>
        public abstract ValidationRuleResult Execute(IFieldPopulator pop, ExtractionResult extractionResult, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, SrcApplications srcApplication, IDocumentProcess docProcess);

        /// <summary>
        /// StoreItems
        /// </summary>
        public virtual void StoreItems()
        {
        }

        /// <summary>
        /// UnStoreItems
        /// </summary>
        public virtual void UnStoreItems()
        {
        }

        /// <summary>
        /// UpdateFromStored
        /// </summary>
        /// <param name="logic"></param>
        public virtual void UpdateFromStored(RulePasteLogic logic)
        {
        }
    }
}
