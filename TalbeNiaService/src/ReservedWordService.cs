/*
 * Counts indoor device units over all of the control layer's units and builds a Summary table with
 * one row per control unit, giving its address and indoor count. Both values are recomputed from
 * ServiceManager.ControlLayerService only when their update methods are called; Initialize zeroes
 * them.
 */
using System.Data;
using System.Linq;
using TalbeNia.Shared;
using TalbeNia.Shared.NASA;

namespace TalbeNia.Service
{
    /// <summary>
    /// The indoor totals and the summary of the control units.
    /// </summary>
    public class ReservedWordService
    {
        private int _totalIndoors;
        private DataTable _summaryTable = new DataTable("Summary");

        public ReservedWordService()
        {
            this._summaryTable.Columns.Add("Address", typeof(string));
            this._summaryTable.Columns.Add("Indoors", typeof(int));
        }

        public int TotalIndoors
        {
            get { return this._totalIndoors; }
        }

        public DataTable SummaryTable
        {
            get { return this._summaryTable; }
        }

        public void Initialize()
        {
            this._totalIndoors = 0;
            this._summaryTable.Rows.Clear();
        }

        public void UpdateTotalIndoors()
        {
            // Sums over all control units. For example, one unit holding Indoor.0.1 and Indoor.0.2
            // plus one unit with no indoor devices gives 2.
            this._totalIndoors = ServiceManager.ControlLayerService.ControlUnits.Values.Sum(c => CountIndoors(c));
        }

        public void updateSummaryTable()
        {
            // Clearing first makes repeated calls rebuild the table instead of appending to it;
            // rows follow the dictionary's enumeration order.
            this._summaryTable.Rows.Clear();

            foreach (ControlUnit controlUnit in ServiceManager.ControlLayerService.ControlUnits.Values)
            {
                this._summaryTable.Rows.Add(controlUnit.Address.ToString(), CountIndoors(controlUnit));
            }
        }

        private static int CountIndoors(ControlUnit controlUnit)
        {
            // Counts by each device's own address class, so a master controller filed among the
            // device units is not counted.
            return controlUnit.DeviceUnits.Values.Count(d => d.Address.Class == NAddress.AddressClass.Indoor);
        }
    }
}
