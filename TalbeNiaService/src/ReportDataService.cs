/*
 * Collects, in arrival order, the entities that the control layer forwards for its selected
 * control unit. The constructor reads ServiceManager.ControlLayerService, so that service must
 * already exist. Initialize empties the list.
 */
using System;
using System.Collections.Generic;
using TalbeNia.Shared;

namespace TalbeNia.Service
{
    /// <summary>
    /// The entities of the selected control unit.
    /// </summary>
    public class ReportDataService
    {
        private List<DataEntity> _reportData = new List<DataEntity>();

        public ReportDataService()
        {
            ServiceManager.ControlLayerService.EntityReceived += new EventHandler<ControlUnitDataEntityEventArgs>(this.ControlLayerService_EntityReceived);
        }

        public List<DataEntity> ReportData
        {
            get { return this._reportData; }
        }

        private void ControlLayerService_EntityReceived(object sender, ControlUnitDataEntityEventArgs e)
        {
            // Entities from a channel without a control unit arrive with null and are dropped; the
            // comparison is by reference, so only the selected instance counts.
            if (e.ControlUnit != null && e.ControlUnit == ServiceManager.ControlLayerService.SelectedControlUnit)
            {
                this._reportData.Add(e.DataEntity);
            }
        }

        public void Initialize()
        {
            this._reportData.Clear();
        }
    }
}
