/*
 * One entry in a recently used file list, held by its full path.
 */
using System.IO;

namespace TalbeNia.Shared
{
    public class RecentlyUsedFileInfo
    {
        private string _fileName;

        public RecentlyUsedFileInfo(string fileName)
        {
            // Relative names are resolved against the working directory, so two spellings of the
            // same file compare equal.
            this._fileName = Path.GetFullPath(fileName);
        }

        public string FileName
        {
            get { return this._fileName; }
        }

        /// <summary>
        /// Returns true only when both full paths match exactly, including case.
        /// </summary>
        public bool CompareTo(RecentlyUsedFileInfo other)
        {
            return this._fileName == other.FileName;
        }
    }
}
