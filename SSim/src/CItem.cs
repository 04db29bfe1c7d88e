using System;

namespace SSim
{
    /// <summary>
    /// The base of simulation items: the inlet and outlet states, flow ratio and refrigerant charge.
    /// </summary>
    [Serializable]
    public class CItem
    {
        private State _inlet;
        private State _outlet;
        private double _flowRatio;
        private double _refCharge;

        public virtual State Inlet
        {
            get { return this._inlet; }
            set { this._inlet = value; }
        }

        public virtual State Outlet
        {
            get { return this._outlet; }
            set { this._outlet = value; }
        }

        public virtual double FlowRatio
        {
            get { return this._flowRatio; }
            set { this._flowRatio = value; }
        }

        public virtual double RefCharge
        {
            get { return this._refCharge; }
            set { this._refCharge = value; }
        }
    }

    /// <summary>
    /// The state at an item's inlet or outlet.
    /// </summary>
    [Serializable]
    public class State
    {
    }
}
