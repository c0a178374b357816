using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace CEScripting
{
    /// <summary>
    /// The script solution of the project: one document a script class, kept in folders
    /// </summary>
    public static class Scripting
    {
        /// <summary>
        /// Class names are searched as file names with this extension, so a class and its document
        /// always share one name.
        /// </summary>
        const string Extension = ".cs";

        /// <summary>
        /// SolutionFolder, set by the running program
        /// </summary>
        public static string SolutionFolder { get; set; }

        /// <summary>
        /// ClassNameExists, in any folder, ignoring case
        /// </summary>
        /// <param name="className"></param>
        /// <returns></returns>
        public static bool ClassNameExists(string className)
        {
            // The empty folder name searches the whole solution folder and all subfolders, so a
            // class kept in any folder counts as taken.
            return File.Exists(DocumentPath("", className, true));
        }

        /// <summary>
        /// DocumentLoadAndGetText
        /// </summary>
        /// <returns>the text of the document, defaultText when it is missing</returns>
        public static string DocumentLoadAndGetText(string className, string folderName, string defaultText, bool ignoreCase, bool throwIfMissing)
        {
            var path = DocumentPath(folderName, className, ignoreCase);
            if (File.Exists(path))
            {
                return File.ReadAllText(path);
            }
            // A missing document throws only when asked to; otherwise the caller's default text
            // comes back unchanged.
            if (throwIfMissing)
            {
                throw new FileNotFoundException("Script document '" + className + "' does not exist", path);
            }
            return defaultText;
        }

        /// <summary>
        /// AddDocument
        /// </summary>
        /// <param name="newName">add under a free name and rename the class in the text to it</param>
        /// <returns>the class name of the document</returns>
        public static string AddDocument(string folderName, string className, string text, bool newName, bool overwrite)
        {
            var name = className;
            if (newName)
            {
                // Tries the plain name first, then appends 1, 2, and so on. If "PasteCondition" is
                // taken, this gives "PasteCondition1".
                for (var i = 1; ClassNameExists(name); i++)
                {
                    name = className + i;
                }
                // Whole-word, case-insensitive replace, so "class PasteCondition {}" becomes
                // "class PasteCondition1 {}". Every other whole-word use of the old name is
                // renamed too.
                text = Regex.Replace(text, @"\b" + Regex.Escape(className) + @"\b", name, RegexOptions.IgnoreCase);
            }

            // After the loop above the name is free, so this throws only when neither a new name
            // nor overwriting was asked for.
            if (!overwrite && ClassNameExists(name))
            {
                throw new Exception("Script class '" + name + "' exists already");
            }
            OverwriteDocument(folderName, name, text);
            return name;
        }

        /// <summary>
        /// OverwriteDocument
        /// </summary>
        public static void OverwriteDocument(string folderName, string className, string text)
        {
            // With case ignored, a document of the same name in any case or subfolder is
            // overwritten where it lies, instead of a second file being added.
            var path = DocumentPath(folderName, className, true);
            // The target folder may not exist yet, such as in a fresh solution folder.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        static string DocumentPath(string folderName, string className, bool ignoreCase)
        {
            var folder = Path.Combine(SolutionFolder, folderName);
            var options = new EnumerationOptions() { RecurseSubdirectories = true, MatchCasing = ignoreCase ? MatchCasing.CaseInsensitive : MatchCasing.CaseSensitive };
            // Enumerating a missing folder would throw, so a missing folder falls through to the
            // default path.
            var found = Directory.Exists(folder) ? Directory.EnumerateFiles(folder, className + Extension, options).FirstOrDefault() : null;
            // With no match, the path is built directly in the folder even though no file exists
            // there yet.
            return found ?? Path.Combine(folder, className + Extension);
        }
    }
}
