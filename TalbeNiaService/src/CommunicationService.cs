/*
 * Turns a text stream into DataEntity events, one per record line. Connect reads the reader to its
 * end on the calling thread, skipping blank and "#" lines, and parses each record into an entity
 * that it raises through EntityReceived. Status reads Connected only while that loop runs. The
 * caller keeps ownership of the reader.
 */
using System;
using System.Globalization;
using System.IO;
using TalbeNia.Shared;
using TalbeNia.Shared.NASA;

namespace TalbeNia.Service
{
    /// <summary>
    /// The bus side: reads records "sender,ID,text value,numeric value" and raises each as a DataEntity.
    /// </summary>
    public class CommunicationService
    {
        private CommunicationStatus _status = CommunicationStatus.Disconnected;

        /// <summary>
        /// The empty delegate lets the event be raised without a null check when nobody has
        /// subscribed.
        /// </summary>
        public event EventHandler<DataEntityEventArgs> EntityReceived = delegate { };

        public CommunicationStatus Status
        {
            get { return this._status; }
        }

        public void Connect(TextReader bus)
        {
            this._status = CommunicationStatus.Connected;
            string line;

            while ((line = bus.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                // Splits on every comma, so a text value cannot contain one. For example,
                // "Indoor.1.1,T,20,20" gives sender Indoor.1.1, ID T, text "20" and number 20.
                string[] fields = line.Split(',');
                DataEntity dataEntity = new DataEntity()
                {
                    NSenderAddress = NAddress.Parse(fields[0]),
                    ID = fields[1],
                    TextValue = fields[2],
                    NumericValue = float.Parse(fields[3], CultureInfo.InvariantCulture),
                    TimeStamp = DateTime.Now
                };

                // Handlers run before the next line is read, so subscribers see entities in
                // capture order.
                this.EntityReceived(this, new DataEntityEventArgs(dataEntity));
            }

            this._status = CommunicationStatus.Disconnected;
        }
    }
}
