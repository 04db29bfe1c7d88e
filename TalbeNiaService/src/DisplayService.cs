/*
 * Keeps the device units to show, in the order they were added.
 */
using System.Collections.Generic;
using TalbeNia.Shared;

namespace TalbeNia.Service
{
    /// <summary>
    /// The device units on display.
    /// </summary>
    public class DisplayService
    {
        private List<DeviceUnit> _contents = new List<DeviceUnit>();

        public List<DeviceUnit> Contents
        {
            get { return this._contents; }
        }

        public void AddContent(DeviceUnit content, bool replace)
        {
            if (replace)
            {
                // With replace, entries whose address prints the same are removed first, so that
                // address appears once; without replace, duplicates can build up.
                this._contents.RemoveAll(c => c.Address.ToString() == content.Address.ToString());
            }

            this._contents.Add(content);
        }
    }
}
