/*
 * One record from the bus: the sender address, ID, text value, numeric value, and the local time
 * at which CommunicationService parsed the line. CommunicationStatus holds the two states of that
 * service's Connect loop.
 */
using System;
using TalbeNia.Shared.NASA;

namespace TalbeNia.Shared
{
    /// <summary>
    /// One value read from the bus.
    /// </summary>
    public class DataEntity
    {
        private NAddress _nSenderAddress;
        private string _id;
        private string _textValue;
        /// <summary>
        /// Parsed with the invariant culture, so records must use "." as the decimal separator.
        /// </summary>
        private float _numericValue;
        private DateTime _timeStamp;

        public NAddress NSenderAddress
        {
            get { return this._nSenderAddress; }
            set { this._nSenderAddress = value; }
        }

        public string ID
        {
            get { return this._id; }
            set { this._id = value; }
        }

        public string TextValue
        {
            get { return this._textValue; }
            set { this._textValue = value; }
        }

        public float NumericValue
        {
            get { return this._numericValue; }
            set { this._numericValue = value; }
        }

        public DateTime TimeStamp
        {
            get { return this._timeStamp; }
            set { this._timeStamp = value; }
        }
    }

    public enum CommunicationStatus
    {
        Disconnected,
        Connected
    }
}
