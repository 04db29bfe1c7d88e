/*
 * The data model for one bus channel. A ControlUnit is named by its master controller's address
 * and holds a model name and a dictionary of DeviceUnits. Each DeviceUnit keeps the latest
 * DataEntity per ID for one sender. DeviceUnitService fills both dictionaries.
 */
using System.Collections.Generic;
using TalbeNia.Shared.NASA;

namespace TalbeNia.Shared
{
    /// <summary>
    /// A master controller and the device units on its channel.
    /// </summary>
    public class ControlUnit
    {
        private NAddress _address;
        private string _modelName = string.Empty;
        /// <summary>
        /// Keyed by an int that DeviceUnitService packs from class, channel and set address. For
        /// example, Indoor.1.2 gives (1&lt;&lt;16)|(1&lt;&lt;8)|2 = 65794.
        /// </summary>
        private Dictionary<int, DeviceUnit> _deviceUnits = new Dictionary<int, DeviceUnit>();

        public ControlUnit(NAddress address)
        {
            this._address = address;
        }

        public NAddress Address
        {
            get { return this._address; }
        }

        public string ModelName
        {
            get { return this._modelName; }
            set { this._modelName = value; }
        }

        public Dictionary<int, DeviceUnit> DeviceUnits
        {
            get { return this._deviceUnits; }
        }

        public override string ToString()
        {
            // A unit prints as its address, for example "MasterController.1.0".
            return this._address.ToString();
        }
    }

    /// <summary>
    /// One sender on the bus and the latest entity it sent for each ID.
    /// </summary>
    public class DeviceUnit
    {
        private NAddress _address;
        /// <summary>
        /// Keyed by ID, so a later entity with the same ID replaces the earlier one.
        /// </summary>
        private Dictionary<string, DataEntity> _dataEntities = new Dictionary<string, DataEntity>();

        public DeviceUnit(NAddress address)
        {
            this._address = address;
        }

        public NAddress Address
        {
            get { return this._address; }
        }

        public Dictionary<string, DataEntity> DataEntities
        {
            get { return this._dataEntities; }
        }
    }
}
