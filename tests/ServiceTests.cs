/*
 * Drives the whole service stack through ServiceManager with captures given as strings. The tests
 * check the resulting control units, model names, selection, project, display, summary and report
 * data. Every test rebuilds all services through Initialize first, and that step reads
 * Projects.xml from the test binary's directory.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TalbeNia.Service;
using TalbeNia.Shared;
using TalbeNia.Shared.NASA;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The services as the start joins them; ServiceManager's state is static, so they stay in one class.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// With selectFirstUnit, this matches Program's rule that the first unit added while none
        /// is selected becomes selected; the project, display and report tests rely on that
        /// selection.
        /// </summary>
        private static ControlLayerService Initialize(bool selectFirstUnit)
        {
            ServiceManager.Initialize();
            ControlLayerService controlLayer = ServiceManager.ControlLayerService;

            if (selectFirstUnit)
            {
                controlLayer.ControlUnitAdded += delegate(object sender, ControlUnitAddedEventArgs e)
                {
                    if (controlLayer.SelectedControlUnit == null)
                    {
                        controlLayer.setSelectedControlUnit(e.ControlUnit.Address);
                    }
                };
            }

            return controlLayer;
        }

        /// <summary>
        /// Start reads the whole capture before returning, so assertions made afterwards see the
        /// final state.
        /// </summary>
        private static void Start(string capture)
        {
            ServiceManager.Start(new StringReader(capture));
        }

        private static string[] Summary()
        {
            // Formats each row as "address count", for example "MasterController.0.0 2".
            return ServiceManager.ReservedWordService.SummaryTable.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).ToArray();
        }

        [Fact]
        public void ControlUnitsFromTheBus()
        {
            ControlLayerService controlLayer = Initialize(false);
            List<string> added = new List<string>();
            List<string> received = new List<string>();
            controlLayer.ControlUnitAdded += (s, e) => added.Add(e.ControlUnit.ToString());
            controlLayer.EntityReceived += (s, e) => received.Add(e.DataEntity.NSenderAddress + " " + ((object)e.ControlUnit ?? "-"));

            // The first Indoor.1.1 arrives before channel 1 has a master controller, and
            // Indoor.2.1 is on a channel that never gets one, so both carry no control unit. The
            // blank line and the "#" line raise nothing.
            Start("# capture\nIndoor.1.1,A,x,0\nMasterController.1.0,A,x,0\n\nIndoor.1.1,A,x,0\nIndoor.2.1,A,x,0\n");

            // Only the master controller's record is expected to add a unit.
            Assert.Equal(new[] { "MasterController.1.0" }, added);
            Assert.Equal(new[] { "Indoor.1.1 -", "MasterController.1.0 MasterController.1.0", "Indoor.1.1 MasterController.1.0", "Indoor.2.1 -" }, received);
        }

        [Fact]
        public void ModelNameRules()
        {
            ControlLayerService controlLayer = Initialize(false);

            // In the expected names, the numeric value 15 adds a suffix to code 3, code 254 leaves
            // the name empty, and the second channel 1 record keeps the first name.
            Start("MasterController.1.0,STR_out_Outdoor_Model,3,15\n"
                + "MasterController.2.0,STR_out_Outdoor_Model,3,0\n"
                + "MasterController.3.0,STR_out_Outdoor_Model,77,0\n"
                + "MasterController.4.0,STR_out_Outdoor_Model,254,0\n"
                + "MasterController.5.0,STR_AD_PRODUCT_MODEL_NAME,EHS SPLIT,0\n"
                + "MasterController.1.0,STR_out_Outdoor_Model,4,0\n");

            Assert.Equal(new[] { "DVM S Eco 3HP", "DVM S Eco", "DVM S", "", "EHS Mono Split" },
                controlLayer.ControlUnits.Values.Select(c => c.ModelName));
            // No unit is selected, so no project is expected to be loaded.
            Assert.Null(ServiceManager.CurrentProject);
        }

        [Fact]
        public void SelectedUnitsModelLoadsItsProject()
        {
            Initialize(true);

            // Channel 0's master controller comes first, so it is selected; its model arrives
            // last. Indoor.0.1 is sent twice but becomes one device unit.
            Start("MasterController.0.0,STR_out_Outdoor_Status,RUN,1\nIndoor.0.1,T,20,20\nIndoor.0.1,T,21,21\nIndoor.0.2,T,22,22\n"
                + "MasterController.1.0,STR_out_Outdoor_Model,150,0\nMasterController.0.0,STR_out_Outdoor_Model,53,0\n");

            Assert.Equal("DVM S Slim", ServiceManager.CurrentProject.Name);
            // Both units are expected on display, in the order their channels appeared.
            Assert.Equal(new[] { "MasterController.0.0", "MasterController.1.0" }, ServiceManager.DisplayService.Contents.Select(d => d.Address.ToString()));
            // Indoor.0.1 and Indoor.0.2, both on channel 0; channel 1 has no indoor unit.
            Assert.Equal(2, ServiceManager.ReservedWordService.TotalIndoors);
            Assert.Equal(new[] { "MasterController.0.0 2", "MasterController.1.0 0" }, Summary());
        }

        [Fact]
        public void SelectingAUnitOfAnotherModelSwitchesTheProject()
        {
            ControlLayerService controlLayer = Initialize(true);
            // Channel 0 is selected and sends data, so the report list is non-empty before the
            // switch.
            Start("MasterController.0.0,STR_out_Outdoor_Model,4,0\nIndoor.0.1,T,20,20\nMasterController.1.0,STR_AD_PRODUCT_MODEL_NAME,EHS MONO,0\nMasterController.2.0,A,x,0\n");
            Assert.NotEmpty(ServiceManager.ReportDataService.ReportData);
            List<string> changes = new List<string>();
            controlLayer.ControlUnitChanged += (s, e) => changes.Add(e.OldControlUnit + " " + e.NewControlUnit);

            // The switch is expected to raise one change event, load the new unit's project, show
            // all three units, rebuild the summary and empty the report data.
            controlLayer.setSelectedControlUnit(NAddress.Parse("MasterController.1.0"));

            Assert.Equal(new[] { "MasterController.0.0 MasterController.1.0" }, changes);
            Assert.Equal("EHS Mono Split", ServiceManager.CurrentProject.Name);
            Assert.Equal(3, ServiceManager.DisplayService.Contents.Count);
            Assert.Equal(new[] { "MasterController.0.0 0", "MasterController.1.0 0", "MasterController.2.0 0" }, Summary());
            Assert.Empty(ServiceManager.ReportDataService.ReportData);

            // A unit whose model is not known yet keeps the loaded project.
            controlLayer.setSelectedControlUnit(NAddress.Parse("MasterController.2.0"));
            Assert.Equal("EHS Mono Split", ServiceManager.CurrentProject.Name);
        }

        [Fact]
        public void NewCaptureDropsTheOldUnits()
        {
            ControlLayerService controlLayer = Initialize(true);
            // The first Indoor.0.1 comes before its master controller; the second one is filed
            // under channel 0.
            Start("Indoor.0.1,T,20,20\nMasterController.0.0,STR_out_Outdoor_Model,4,0\nIndoor.0.1,T,20,20\n");
            ControlUnit old = controlLayer.SelectedControlUnit;

            // The second capture is expected to build channel 0 as a new unit with the new model
            // and project, and with no indoor units, because the capture sends none.
            Start("MasterController.0.0,STR_out_Outdoor_Model,53,0\n");

            Assert.NotSame(old, controlLayer.SelectedControlUnit);
            // ControlUnits is indexed here by channel number.
            Assert.Equal("DVM S Slim", controlLayer.ControlUnits[0].ModelName);
            Assert.Equal("DVM S Slim", ServiceManager.CurrentProject.Name);
            Assert.Equal(0, ServiceManager.ReservedWordService.TotalIndoors);
        }
    }
}
