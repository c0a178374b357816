using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEActExtraction.Settings;
using System;
using System.Threading;

namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// Base of the field formatters of a project
    /// </summary>
    [Serializable]
    public abstract class FieldFormatterBase
    {
        /// <summary>
        /// FieldFormatterBase
        /// </summary>
        protected FieldFormatterBase()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }

        /// <summary>
        /// Execute, rewrites the value of the extraction result
        /// </summary>
        public abstract void Execute(IFieldPopulator pop, ExtractionResult extractionResult, int processId, IProgress<ProgressMessage> progress, CancellationToken ct, SrcApplications srcApplication);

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
