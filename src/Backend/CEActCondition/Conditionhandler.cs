/*
 * Picks which route of a flow condition runs for a document process. Execute walks the configured
 * routes in list order and returns the Id of the first one that IsMatch accepts, or Guid.Empty if
 * none does. IsMatch handles three route types: always true; validating a copy of one extracted
 * field with an optional formatter and a validation rule; or creating a script class from a loaded
 * assembly and asking it. The progress sink, process id and cancellation token given to the
 * constructor are passed into formatters, validation rules, script logging and the script
 * instance.
 */
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CEActCondition.Settings;
using CEActValidation.Settings;
using CEActValidation.Settings.FieldFormatters;
using CEActValidation.Settings.ValidationRules;
using CEScripting;
using System;
using System.Linq;
using System.Threading;
using CECommon;
using CEScriptObjects;

namespace CEActCondition
{
    /// <summary>
    /// Evaluates the routes of a flow condition
    /// </summary>
    public class Conditionhandler
    {
        /// <summary>
        /// Set once by the constructor and used for every route evaluated; progress must not be
        /// null on any path that reports messages.
        /// </summary>
        private IProgress<ProgressMessage> progress;
        private int processId;
        private CancellationToken ct;
        /// <summary>
        /// 
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="processId"></param>
        /// <param name="ct"></param>
        public Conditionhandler( IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="pop"></param>
        /// <returns>Guid of route to execute</returns>
        /// <exception cref="Exception"></exception>
        public Guid Execute(IDocumentProcess docProcess, FlowConditionSettings settings, IFieldPopulator pop)
        {
            // Route order decides the result: with routes [Yes: ValidateField, No: AlwaysTrue], No
            // is returned only when Yes does not match. Exceptions thrown by IsMatch leave the
            // loop and reach the caller.
            foreach (var route in settings.Routes)
            {
                if (IsMatch(route, docProcess, settings))
                {
                    return route.Id;
                }
            }
            // Guid.Empty means no route matched, including when Routes is empty.
            return Guid.Empty;
        }

        /// <summary>
        /// Returns true only when the route's condition holds; a missing extraction result store,
        /// script assembly or script class, or an unknown type, throws instead of returning false.
        /// </summary>
        bool IsMatch(FlowConditionRoute route, IDocumentProcess docProcess, FlowConditionSettings settings)
        {
            switch(route.FlowConditionType)
            {
                case FlowConditionTypes.AlwaysTrue:
                    return true;
                case FlowConditionTypes.ValidateField:
                    FlowConditionTypeField classTypeField = route.FlowConditionTypeObject as FlowConditionTypeField;

                    // Field validation needs extraction to have run earlier in the flow; without
                    // it the whole evaluation fails, not just this route.
                    if (docProcess.ExtractionResults != null)
                    {
                        // Names are compared after ToLower, so "InvoiceNo" matches "invoiceno",
                        // and the first matching result is used.
                        var extractionResult = docProcess.ExtractionResults.Results.FirstOrDefault(p => p.ExtractionField.Name.ToLower().Equals(classTypeField.ExtractionFieldName.ToLower()));
                        if (extractionResult != null)
                        {
                            //operate on a copy so that we don't destroy the original
                            var extractionResultCopy = ObjectCopier.Clone(extractionResult as CEActExtraction.Settings.ExtractionResult);
                            // Blank or whitespace values skip the formatter and go straight to the
                            // validation rule. The formatter works on the copy, so the real
                            // extraction result keeps its value.
                            if (!string.IsNullOrWhiteSpace(extractionResultCopy.Value) && classTypeField.Formatter != null)
                            {
                                try
                                {
                                    classTypeField.Formatter.Execute(null, extractionResultCopy, processId, progress, ct, SrcApplications.Undefined);
                                }
                                catch (Exception)
                                {
                                    return false; //formatter raised an error, return false
                                }
                            }

                            // A route with no validation rule never matches. Otherwise the route
                            // matches when the rule's result reports IsValidAny.
                            return classTypeField.ValidationRule != null ? classTypeField.ValidationRule.Execute(null, extractionResultCopy, processId, progress, ct, SrcApplications.Undefined, docProcess).IsValidAny : false;
                        }
                        else
                            progress.Report(new ProgressMessage("Extractionfield " + classTypeField.ExtractionFieldName + " does not exist and will be ignored"));
                    }
                    else
                    {
                        // Reached only when ExtractionResults is null. A field that is merely
                        // absent was reported above and falls through to return false.
                        throw new Exception("Extraction results do not exist, please perform extraction before this process step.");
                    }

                    return false;//no matches found return false
                case FlowConditionTypes.ExecuteScript:

                    FlowConditionTypeScript classTypeScript = route.FlowConditionTypeObject as FlowConditionTypeScript;
                    // The scripting assembly is found by its full name containing the project id
                    // text; the first loaded assembly that matches is used.
                    var currentAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(p => p.FullName.Contains(settings.ProjectId.ToString()));
                    if (currentAssembly == null)
                    {
                        throw new Exception("Scripting assembly was not loaded");
                    }

                    // The script class is matched by simple type name, ignoring case, among the
                    // assembly's public types only.
                    var classType = currentAssembly.ExportedTypes.FirstOrDefault(p => p.Name.Equals(classTypeScript.ScriptClass, StringComparison.InvariantCultureIgnoreCase));
                    if (classType == null)
                    {
                        throw new Exception("Script activity condition '" + classTypeScript.ScriptClass + "' has no corresponding class in scripting solution");
                    }

                    //logmsg
                    var LogMsg = new Action<string>(
                    s =>
                    {
                        // Script log output goes to the same progress sink tagged with this
                        // process id; LogInfo below also marks the message as a user message.
                        progress.Report(new CECommon.Structures.ProgressMessage(s, processId));
                    }
                    );

                    //log info
                    var LogInfo = new Action<string>(s =>
                    {
                        progress.Report(new CECommon.Structures.ProgressMessage(s, processId, ProgressTypes.UserMessage));
                    });

                    // The class needs a public parameterless constructor and must derive from
                    // FlowConditionScriptBase, or the cast throws.
                    FlowConditionScriptBase scriptClass = (FlowConditionScriptBase)Activator.CreateInstance(classType);
                    scriptClass.LogInfo = LogInfo;
                    scriptClass.LogMsg = LogMsg;
                    scriptClass.CancellationToken = ct;
                    scriptClass.Batch = new SCProcess();
                    scriptClass.Batch.Initialize(docProcess);
                    scriptClass.ConditionName = settings.Name;
                    scriptClass.RouteName = route.Name;

                    bool returnValue = false;
                    try
                    {
                        // The script gets its Batch property and, separately, a second SCProcess
                        // built from the same document process as the argument to
                        // CanExecuteActivity.
                        var sc_process = new SCProcess();
                        sc_process.Initialize(docProcess);
                        returnValue = scriptClass.CanExecuteActivity(sc_process);
                    }
                    catch (Exception )
                    {

                        throw;
                    }
                    return returnValue;

                default:
                    // Reached for any enum value outside the three handled types.
                    throw new Exception("Invalid activity condition type: " + route.FlowConditionType.ToString());

            }
        }
    }


}
