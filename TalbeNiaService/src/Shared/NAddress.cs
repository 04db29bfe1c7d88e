/*
 * A bus address made of class, channel and set address, where ToString writes and Parse reads the
 * form "Class.Channel.SetAddress".
 */
using System;

namespace TalbeNia.Shared.NASA
{
    /// <summary>
    /// A bus address: class, channel and set address, written "Class.Channel.SetAddress".
    /// </summary>
    public class NAddress
    {
        public enum AddressClass
        {
            /// <summary>
            /// Has value 0 and Indoor has value 1; the class fills the top bits of the device key
            /// that DeviceUnitService builds.
            /// </summary>
            MasterController,
            Indoor
        }

        private AddressClass _class;
        private byte _channel;
        private byte _setAddress;

        public AddressClass Class
        {
            get { return this._class; }
            set { this._class = value; }
        }

        public byte Channel
        {
            get { return this._channel; }
            set { this._channel = value; }
        }

        public byte SetAddress
        {
            get { return this._setAddress; }
            set { this._setAddress = value; }
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", this._class, this._channel, this._setAddress);
        }

        public static NAddress Parse(string text)
        {
            // Needs at least three dot-separated parts. The first must name or number an
            // AddressClass member, and the other two must each fit a byte (0 to 255); otherwise
            // Parse throws.
            string[] parts = text.Split('.');

            return new NAddress()
            {
                Class = (AddressClass)Enum.Parse(typeof(AddressClass), parts[0]),
                Channel = byte.Parse(parts[1]),
                SetAddress = byte.Parse(parts[2])
            };
        }
    }
}
