/*
 * Event argument types passed between the bus, the control layer and the other services. They
 * carry a service state, a received entity, an entity together with its control unit, an added
 * control unit with a time stamp, and a change of the selected control unit. Each value is set
 * once in the constructor and is exposed through a read-only property.
 */
using System;
using TalbeNia.Shared;

namespace TalbeNia.Service
{
    public enum ServiceState
    {
        /// <summary>
        /// The only state. ServiceManager.Start raises it before reading a capture, and
        /// DeviceUnitService clears its entities when it sees it.
        /// </summary>
        Ready
    }

    public class ServiceStateEventArgs : EventArgs
    {
        private ServiceState _state;

        public ServiceStateEventArgs(ServiceState state)
        {
            this._state = state;
        }

        public ServiceState State
        {
            get { return this._state; }
        }
    }

    public class DataEntityEventArgs : EventArgs
    {
        private DataEntity _dataEntity;

        public DataEntityEventArgs(DataEntity dataEntity)
        {
            this._dataEntity = dataEntity;
        }

        public DataEntity DataEntity
        {
            get { return this._dataEntity; }
        }
    }

    /// <summary>
    /// An entity with the control unit of its channel, or null when the channel has none.
    /// </summary>
    public class ControlUnitDataEntityEventArgs : DataEntityEventArgs
    {
        private ControlUnit _controlUnit;

        public ControlUnitDataEntityEventArgs(ControlUnit controlUnit, DataEntity dataEntity)
            : base(dataEntity)
        {
            this._controlUnit = controlUnit;
        }

        public ControlUnit ControlUnit
        {
            get { return this._controlUnit; }
        }
    }

    public class ControlUnitAddedEventArgs : EventArgs
    {
        private ControlUnit _controlUnit;
        /// <summary>
        /// The time supplied by whoever raises the event.
        /// </summary>
        private DateTime _timeStamp;

        public ControlUnitAddedEventArgs(ControlUnit controlUnit, DateTime timeStamp)
        {
            this._controlUnit = controlUnit;
            this._timeStamp = timeStamp;
        }

        public ControlUnit ControlUnit
        {
            get { return this._controlUnit; }
        }

        public DateTime TimeStamp
        {
            get { return this._timeStamp; }
        }
    }

    public class ControlUnitChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The unit selected before the change; it can be null, which Program prints as "-".
        /// </summary>
        private ControlUnit _oldControlUnit;
        private ControlUnit _newControlUnit;

        public ControlUnitChangedEventArgs(ControlUnit oldControlUnit, ControlUnit newControlUnit)
        {
            this._oldControlUnit = oldControlUnit;
            this._newControlUnit = newControlUnit;
        }

        public ControlUnit OldControlUnit
        {
            get { return this._oldControlUnit; }
        }

        public ControlUnit NewControlUnit
        {
            get { return this._newControlUnit; }
        }
    }
}
