/*
 * Keeps a most-recently-used list of existing file paths, loaded lazily from a per-user registry
 * key and rewritten after each insertion. Values are read in sorted name order, so the numbered
 * names that SaveRegistry writes come back newest first. Inserting a file already in the list
 * moves it to the front, while a new file goes to the front and the list is trimmed to ten.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using TalbeNia.Shared;

namespace TalbeNia.Service
{
    public class RecentlyUsedProfile
    {
        private const int MAX_LIST_COUNT = 10;
        private List<RecentlyUsedFileInfo> _recentlyUsedList;

        public RecentlyUsedFileInfo[] RecentlyUsedList
        {
            get
            {
                // Loaded once on first access. The array returned is a copy, so callers cannot
                // alter the internal list.
                if (this._recentlyUsedList == null)
                {
                    this._recentlyUsedList = this.GetRecentlyUsedRegistry();
                }
                return this._recentlyUsedList.ToArray();
            }
        }

        private List<RecentlyUsedFileInfo> GetRecentlyUsedRegistry()
        {
            List<RecentlyUsedFileInfo> ret = new List<RecentlyUsedFileInfo>();
            string keyName = @"Software\S-NET pro2\Recently";
            RegistryKey recentlyKey = null;

            try
            {
                recentlyKey = Registry.CurrentUser.OpenSubKey(keyName, true);

                if (recentlyKey != null)
                {
                    string[] valueNames = recentlyKey.GetValueNames();
                    // Sorting restores list order because the names end in two-digit zero-padded
                    // numbers, e.g. Recently10 sorts after Recently09.
                    Array.Sort(valueNames);

                    foreach (string valueName in valueNames)
                    {
                        object value = ConfigurationRegistry.GetData("Recently", valueName);

                        // Paths whose files no longer exist are skipped here, and the next save
                        // drops them from the registry.
                        if (value is string && File.Exists(value as string))
                        {
                            RecentlyUsedFileInfo file = new RecentlyUsedFileInfo(value as string);
                            ret.Add(file);
                        }
                    }
                }

                return ret;
            }
            catch
            {
                // Any failure returns the entries read so far, and the finally block still closes
                // the key.
                return ret;
            }
            finally
            {
                if (recentlyKey != null)
                {
                    recentlyKey.Close();
                }
            }
        }

        public void Insert(string fileName)
        {
            if (this._recentlyUsedList == null)
            {
                this._recentlyUsedList = this.GetRecentlyUsedRegistry();
            }

            RecentlyUsedFileInfo recentlyUsedFile = new RecentlyUsedFileInfo(fileName);
            bool isInserted = false;

            // CompareTo decides a match. The existing entry, not the new one, is moved to the
            // front, and the loop stops right after changing the list.
            foreach (RecentlyUsedFileInfo file in this._recentlyUsedList)
            {
                if (recentlyUsedFile.CompareTo(file))
                {
                    this._recentlyUsedList.Remove(file);
                    this._recentlyUsedList.Insert(0, file);
                    isInserted = true;
                    break;
                }
            }

            if (!isInserted)
            {
                this._recentlyUsedList.Insert(0, recentlyUsedFile);

                // Only a new entry can grow the list, so removing index 10 keeps it at ten.
                if (this._recentlyUsedList.Count > MAX_LIST_COUNT)
                {
                    this._recentlyUsedList.RemoveAt(MAX_LIST_COUNT);
                }
            }

            this.SaveRegistry(this._recentlyUsedList.AsReadOnly());
        }

        private bool SaveRegistry(ReadOnlyCollection<RecentlyUsedFileInfo> recentlyUsedList)
        {
            try
            {
                string keyName = @"Software\S-NET pro2\Recently";
                RegistryKey currentKey = Registry.CurrentUser.OpenSubKey(keyName, true);

                if (currentKey == null)
                {
                    currentKey = Registry.CurrentUser.CreateSubKey(keyName);
                }

                string[] valueNames = currentKey.GetValueNames();

                // All old values are deleted first, so a shorter list leaves no stale numbered
                // entries.
                foreach (string valueName in valueNames)
                {
                    currentKey.DeleteValue(valueName);
                }

                int i = 0;

                foreach (RecentlyUsedFileInfo fileInfo in recentlyUsedList)
                {
                    // Numbering starts at one: the front entry is written as Recently01, the next
                    // as Recently02.
                    currentKey.SetValue(
                        string.Concat("Recently", string.Format("{0:D2}", ++i)),
                        fileInfo.FileName,
                        RegistryValueKind.String);
                }

                currentKey.Close();

                return true;
            }
            catch
            {
                // Failure shows only in the return value, which Insert ignores, so the in-memory
                // list keeps the insertion.
                return false;
            }
        }
    }
}
