using System;
using System.Collections.Generic;
using TalbeNia.Shared;
using TalbeNia.Shared.NASA;

namespace TalbeNia.Service
{
    /// <summary>
    /// Keeps the entities received on the bus and files them into device units.
    /// </summary>
    public class DeviceUnitService
    {
        private List<DataEntity> _dataEntities = new List<DataEntity>();

        public DeviceUnitService()
        {
            ServiceManager.ServiceStateChanged += new EventHandler<ServiceStateEventArgs>(this.ServiceManager_ServiceStateChanged);
            ServiceManager.CommunicationService.EntityReceived += new EventHandler<DataEntityEventArgs>(this.CommunicationService_EntityReceived);
        }

        private void ServiceManager_ServiceStateChanged(object sender, ServiceStateEventArgs e)
        {
            if (e.State == ServiceState.Ready)
            {
                this._dataEntities.Clear();
            }
        }

        private void CommunicationService_EntityReceived(object sender, DataEntityEventArgs e)
        {
            this._dataEntities.Add(e.DataEntity);
        }

        /// <summary>
        /// Files the entities received on the address's channel into that channel's control unit:
        /// one device unit per sender, holding the latest entity per ID.
        /// </summary>
        public void ParseDeviceUnits(NAddress address)
        {
            ControlUnit controlUnit = ServiceManager.ControlLayerService.ControlUnits[address.Channel];

            foreach (DataEntity dataEntity in this._dataEntities)
            {
                NAddress sender = dataEntity.NSenderAddress;

                if (sender.Channel == address.Channel)
                {
                    int key = ((int)sender.Class << 16) | (sender.Channel << 8) | sender.SetAddress;
                    DeviceUnit deviceUnit;

                    if (!controlUnit.DeviceUnits.TryGetValue(key, out deviceUnit))
                    {
                        deviceUnit = new DeviceUnit(sender);
                        controlUnit.DeviceUnits.Add(key, deviceUnit);
                    }

                    deviceUnit.DataEntities[dataEntity.ID] = dataEntity;
                }
            }
        }
    }
}
