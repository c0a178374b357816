using CEActExtraction.Settings;
using CEScriptObjects;
using System.Globalization;
using System.Linq;

namespace UserScripts
{
    /// <summary>
    /// A user's flow condition: matches a document whose Amount is above 1000
    /// </summary>
    public class HighAmountCondition : FlowConditionScriptBase
    {
        /// <summary>
        /// CanExecuteActivity
        /// </summary>
        /// <param name="process"></param>
        /// <returns></returns>
        public override bool CanExecuteActivity(SCProcess process)
        {
            var amount = process.DocumentProcess.ExtractionResults.Results.OfType<ExtractionResult>().FirstOrDefault(p => p.ExtractionField.Name == "Amount");
            LogMsg(ConditionName + "/" + RouteName);
            LogInfo("Amount " + amount?.Value);
            return decimal.TryParse(amount?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out var value) && value > 1000;
        }
    }
}
