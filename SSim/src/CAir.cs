using System;
using System.ComponentModel;

namespace SSim
{
    /// <summary>
    /// Marked Serializable so formatter-based serialization can persist the five public air fields.
    /// </summary>
    [Serializable]
    public class CAir : CItem
    {
        /// <summary>
        /// These raw fields hold the air state, while the p-prefixed properties below only expose
        /// them to a property grid under the Air Condition category.
        /// </summary>
        public double DB;
        public double WB;
        public double RH;
        public double Pres;
        public double Flowrate;

        /// <summary>
        /// DisplayName, Category and Description are System.ComponentModel attributes that a
        /// PropertyGrid reads to label, group and describe each row.
        /// </summary>
        [DisplayName("Dry Bulb T.")]
        [Category("Air Condition")]
        [Description("건구온도 입니다.")]
        public double pDB
        {
            get
            {
                return DB;
            }
            set
            {
               
            }
        }
        [Category("Air Condition"), DisplayName("Wet Bulb T."), Description("습구온도 입니다.")]
        public double pWB
        {
            get { return WB; }
            set
            {
            }
        }
        [DisplayName("Relative humidity")]
        [Category("Air Condition")]
        [Description("상대습도 입니다.")]
        public double pRH
        {
            get { return RH; }
            set
            {
            }
        }
        /// <summary>
        /// Browsable(false) keeps pPres out of the grid, although the value still lives in Pres.
        /// </summary>
        [DisplayName("Barometric pressure"),
        Category("Air Condition"), Description("온도 입니다.\n계산된 온도입니다."),Browsable(false)]
        public double pPres
        {
            get
            {
                return Pres;
            }
            set
            {
            }
        }

        [DisplayName("Air flowrate"), Description("풍량 입니다."), Category("Air Condition")]
        public double pFlowrate
        {
            get
            {
                return Flowrate;
            }
            set
            {
            }
        }

        /// <summary>
        /// These overrides only pass through to CItem, so that Browsable(false) can hide the
        /// inherited members from the grid for an air item.
        /// </summary>
        [Browsable(false)]
        public override State Inlet
        {
            get
            {
                return base.Inlet;
            }
            set
            {
                base.Inlet = value;
            }
        }

        [Browsable(false)]
        public override State Outlet
        {
            get
            {
                return base.Outlet;
            }
            set
            {
                base.Outlet = value;
            }
        }

        [Browsable(false)]
        public override double FlowRatio
        {
            get
            {
                return base.FlowRatio;
            }
            set
            {
                base.FlowRatio = value;
            }
        }
        [Browsable(false)]
        public override double RefCharge
        {
            get
            {
                return base.RefCharge;
            }
            set
            {
                base.RefCharge = value;
            }
        }



        /// <summary>
        /// Leaves every air field at zero.
        /// </summary>
        public CAir() {}
        /// <summary>
        /// Builds an air state from dry and wet bulb temperatures, derives RH from them, and leaves
        /// Pres and Flowrate at zero.
        /// </summary>
        public CAir(double db, double wb)
        {
            DB = db;
            WB = wb;
            // h and rh are output slots for humid, and h is dropped after the call.
            double h = 0, rh = 0;

            // Pressure goes in as the literal 101325 Pa (standard atmosphere), not Pres, and DB
            // and WB pass by ref, so humid may rewrite them.
            CAirProp.humid(ref DB, ref WB, 101325d, ref h, ref rh);
            
           // RH is copied from rh, the relative humidity in percent that humid returns.
           RH=rh;
        }
    }
}
