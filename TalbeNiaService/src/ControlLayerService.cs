/*
 * Keeps one control unit per channel number for master-controller senders seen on the
 * communication stream, and forwards every received data entity to subscribers along with the unit
 * it belongs to. The first entity from an unknown master controller creates its unit. An entity
 * carrying a model code sets that unit's model name once. When the selected unit's model becomes
 * known, or a unit with a different model is selected, the first project of the category with that
 * name becomes the current project and display content is rebuilt for all units. A ready state
 * while disconnected empties the table and clears the selection.
 */
using System;
using System.Collections.Generic;
using TalbeNia.Shared;
using TalbeNia.Shared.NASA;
using Microsoft.Win32;
using System.Windows.Forms;

namespace TalbeNia.Service
{
    public class ControlLayerService
    {
        /// <summary>
        /// Keyed by the sender address channel, so there is at most one unit per channel whatever
        /// the address's other parts are.
        /// </summary>
        private Dictionary<byte, ControlUnit> _controlUnits;
        private ControlUnit _selectedControlUnit;

        public ControlUnit SelectedControlUnit
        {
            get { return this._selectedControlUnit; }
            private set { this._selectedControlUnit = value; }
        }
        public Dictionary<byte, ControlUnit> ControlUnits
        {
            get { return this._controlUnits; }
            set { this._controlUnits = value; }
        }

        /// <summary>
        /// Held by CreateControlUnit while it adds a unit and raises ControlUnitAdded.
        /// </summary>
        internal object ControlLock = new object();

        #region EventHandler
        /// <summary>
        /// Initialized with empty delegates, so raising these events needs no null check when
        /// nobody has subscribed.
        /// </summary>
        public event EventHandler<ControlUnitAddedEventArgs> ControlUnitAdded = delegate { };
        public event EventHandler<ControlUnitDataEntityEventArgs> EntityReceived = delegate { };//셀값 처리
        public event EventHandler<ControlUnitChangedEventArgs> ControlUnitChanged = delegate { };
        #endregion

        #region 생성자
        public ControlLayerService()
        {
            this._controlUnits = new Dictionary<byte, ControlUnit>();
            // Both subscriptions are made at construction, so entity tracking starts as soon as
            // the instance exists.
            ServiceManager.ServiceStateChanged += new EventHandler<ServiceStateEventArgs>(this.ServiceManager_ServiceStateChanged);
            ServiceManager.CommunicationService.EntityReceived += new EventHandler<DataEntityEventArgs>(this.CommunicationService_EntityReceived);
        }
        #endregion

        // Changes the selected ControlUnit based on Address
        public void setSelectedControlUnit(Object address)
        {
            // A unit matches when its ToString text equals the argument's. A new project is loaded
            // only when a unit was already selected and its model name differs and names a category.
            if (address is NAddress)
            {
                // Set only when a category project replaces the current one, and it triggers the
                // display rebuild below.
                bool isChangeProject = false;

                foreach (KeyValuePair<byte, ControlUnit> pair in this._controlUnits)
                {
                    if (pair.Value.ToString() == address.ToString())
                    {
                        // Remembered so ControlUnitChanged can report the previous selection,
                        // which is null on the first selection.
                        ControlUnit old = this.SelectedControlUnit;

                        this.SelectedControlUnit = pair.Value;
                        if (old != null)
                            if (old.ModelName != pair.Value.ModelName)//모델명이 틀릴경우
                            {
                                //프로젝트를 찾는다 
                                Project project = this.GetProject(pair.Value.ModelName);
                                if (project != null)
                                {
                                    ServiceManager.CurrentProject = project;
                                    isChangeProject = true;
                                }
                            }
                        // Raised for every match, even when the unit was already the selected one.
                        this.ControlUnitChanged(this, new ControlUnitChangedEventArgs(old, pair.Value));
                    }
                }

                if (isChangeProject)
                {
                    foreach (KeyValuePair<byte, ControlUnit> pair in this.ControlUnits)//추가된다 
                    {
                        // After a project switch, each unit gets a fresh DeviceUnit at its own
                        // address in the display, and the totals and summary refresh run once per
                        // unit.
                        DeviceUnit device = new DeviceUnit(pair.Value.Address);
                        ServiceManager.DisplayService.AddContent(device, true);
                        ServiceManager.ReservedWordService.UpdateTotalIndoors();
                        ServiceManager.ReservedWordService.updateSummaryTable();
                    }
                }

                // Runs for any NAddress argument, even when no unit matched.
                ServiceManager.ReportDataService.Initialize();
            }

        }

        private void ServiceManager_ServiceStateChanged(object sender, ServiceStateEventArgs e)
        {
            // The reset needs both a ready state and a disconnected link. Entity lists are cleared
            // before the device and unit tables.
            if ((e.State == ServiceState.Ready) && (ServiceManager.CommunicationService.Status == CommunicationStatus.Disconnected))
            {
                foreach (KeyValuePair<byte, ControlUnit> controlUnitPair in this._controlUnits)
                {
                    foreach (KeyValuePair<int, DeviceUnit> deviceUnitPair in controlUnitPair.Value.DeviceUnits)
                    {
                        deviceUnitPair.Value.DataEntities.Clear();
                    }

                    controlUnitPair.Value.DeviceUnits.Clear();
                }

                this._controlUnits.Clear();
                this.SelectedControlUnit = null;
            }
        }

        private void CommunicationService_EntityReceived(object sender, DataEntityEventArgs e)
        {
            // Stays null when an unknown sender is not a master controller, and the entity is
            // still forwarded with a null unit.
            ControlUnit controlUnit = null;

            if (!this.HasControlUnit(e.DataEntity.NSenderAddress))
            {
                if (e.DataEntity.NSenderAddress.Class == NAddress.AddressClass.MasterController)
                {
                    controlUnit = this.CreateControlUnit(e.DataEntity);
                }
            }
            else
            {
                // The channel alone identifies the unit, matching the key that CreateControlUnit
                // uses.
                controlUnit = this._controlUnits[e.DataEntity.NSenderAddress.Channel];
            }
            //모델명 결정 한다 
            if (e.DataEntity.ID.Contains("STR_out_Outdoor_Model") || e.DataEntity.ID.Contains("STR_AD_PRODUCT_MODEL_NAME"))
            {
                // Default for codes not listed below. For example, outdoor code 3 gives the eco
                // name, or its 3HP variant when NumericValue is 15.
                string modelName = "DVM S";
                if (e.DataEntity.ID.Contains("STR_out_Outdoor_Model"))
                {
                    switch (e.DataEntity.TextValue)
                    {
                        case "0":
                        case "1":
                        case "5":
                        case "180":
                            modelName = "DVM S";
                            break;

                        case "3":
                            {
                                if (e.DataEntity.NumericValue == 15)
                                    modelName = "DVM S Eco 3HP";
                                else modelName = "DVM S Eco";
                                break;
                            }

                        case "4":
                            modelName = "DVM S Water";
                            break;

                        case "51":
                        case "52":
                            modelName = "DVM S Eco 789HP";
                            break;

                        case "53":
                            modelName = "DVM S Slim";
                            break;

                        case "150":
                            modelName = "CAC Inverter";
                            break;

                        case "255":
                            modelName = "GHP";
                            break;

                        // Code 254 yields an empty name, which skips both the project switch and
                        // the model assignment below.
                        case "254":
                            modelName = string.Empty;
                            break;
                    }
                }
                else if (e.DataEntity.ID.Contains("STR_AD_PRODUCT_MODEL_NAME"))
                {
                    // The split and mono texts map to one shared name, and any other text falls
                    // back to the default.
                    switch (e.DataEntity.TextValue)
                    {
                        case "EHS SPLIT":
                        case "EHS MONO":
                            modelName = "EHS Mono Split";
                            break;
                        default:
                            modelName = "DVM S";
                            break;
                    }

                }
                //프로젝트가 선택되어 있다 하고 모델명이 다를경우 
                if (modelName != string.Empty && SelectedControlUnit != null && e.DataEntity.NSenderAddress.Channel == SelectedControlUnit.Address.Channel)

                {
                    //프로젝트 찾아서 셋팅 
                    Project project = this.GetProject(modelName);
                    //기존에 없는경우만 셋팅
                    if (this.SelectedControlUnit.ModelName == string.Empty)
                        if (project != null)
                        {
                            // Reached only when the sender shares the selected unit's channel and
                            // that unit has no model name yet. This runs before the assignment at
                            // the end of the method, so the first model entity from the selected
                            // unit switches the project and later ones do not.
                            ServiceManager.CurrentProject = project;

                            // Reserved words are reinitialized for the new project first, then
                            // display content and device units are rebuilt, then totals and the
                            // summary table are refreshed.
                            ServiceManager.ReservedWordService.Initialize();
                            foreach (KeyValuePair<byte, ControlUnit> pair in this._controlUnits)
                            {
                                DeviceUnit device = new DeviceUnit(pair.Value.Address);
                                ServiceManager.DisplayService.AddContent(device, true);
                            }
                            ServiceManager.DeviceUnitService.ParseDeviceUnits(this.SelectedControlUnit.Address);
                            ServiceManager.ReservedWordService.UpdateTotalIndoors();
                            ServiceManager.ReservedWordService.updateSummaryTable();
                        }
                }
                // The first non-empty model name wins, and later model entities never overwrite
                // it.
                if (modelName != string.Empty && controlUnit != null && controlUnit.ModelName == string.Empty)
                    controlUnit.ModelName = modelName;
            }

            // Every entity is forwarded, whether or not it carried a model code.
            this.EntityReceived(this, new ControlUnitDataEntityEventArgs(controlUnit, e.DataEntity));
        }

        /// <summary>
        /// Compares the model name exactly with each category name and returns the first project of
        /// the first matching category, or null when no category matches.
        /// </summary>
        private Project GetProject(string modelName)
        {
            Project project = null;

            foreach (ProjectCategory category in ServiceManager.ConfigService.Categories)
            {
                if (modelName == category.CategoryName)
                {
                    project = category.Projects[0];
                    break;
                }
            }
            return project;
        }

        private ControlUnit CreateControlUnit(DataEntity dataEntity)
        {
            #region ControlUnit
            ControlUnit controlUnit;

            lock (this.ControlLock)
            {
                // The address keeps only the sender's channel, with the master-controller class
                // and SetAddress set to zero, so every unit address is its channel's
                // master-controller address.
                NAddress address = new NAddress()
                {
                    Class = NAddress.AddressClass.MasterController,
                    Channel = dataEntity.NSenderAddress.Channel,
                    SetAddress = 0
                };

                controlUnit = new ControlUnit(address);
                this._controlUnits.Add(dataEntity.NSenderAddress.Channel, controlUnit);

                // Raised inside the lock, so subscribers run while it is held. They receive the
                // entity's timestamp as the moment the unit appeared.
                this.ControlUnitAdded(this, new ControlUnitAddedEventArgs(controlUnit, dataEntity.TimeStamp));
            }

            return controlUnit;
            #endregion
        }

        private bool HasControlUnit(NAddress nAddress)
        {
            return this._controlUnits.ContainsKey(nAddress.Channel);
        }
    }
}
