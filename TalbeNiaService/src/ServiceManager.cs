/*
 * Static holder of one instance of each service, which also runs a capture. Initialize must run
 * before any other use, and it rebuilds every service. The construction order matters:
 * DeviceUnitService subscribes to CommunicationService, and ReportDataService to
 * ControlLayerService, inside their constructors, so those services must already exist. Start
 * announces Ready and then reads the whole bus synchronously.
 */
using System;
using System.IO;
using TalbeNia.Shared;

namespace TalbeNia.Service
{
    /// <summary>
    /// Holds one of each service and starts a capture of the bus.
    /// </summary>
    public static class ServiceManager
    {
        public static event EventHandler<ServiceStateEventArgs> ServiceStateChanged = delegate { };

        public static ConfigService ConfigService { get; private set; }
        public static CommunicationService CommunicationService { get; private set; }
        public static ControlLayerService ControlLayerService { get; private set; }
        public static DisplayService DisplayService { get; private set; }
        public static DeviceUnitService DeviceUnitService { get; private set; }
        public static ReservedWordService ReservedWordService { get; private set; }
        public static ReportDataService ReportDataService { get; private set; }

        public static Project CurrentProject { get; set; }

        public static void Initialize()
        {
            // ConfigService reads Projects.xml here, so a missing file stops initialization before
            // any other service is created.
            ConfigService = new ConfigService();
            CommunicationService = new CommunicationService();
            DisplayService = new DisplayService();
            ReservedWordService = new ReservedWordService();
            DeviceUnitService = new DeviceUnitService();
            ControlLayerService = new ControlLayerService();
            ReportDataService = new ReportDataService();
            CurrentProject = null;
        }

        /// <summary>
        /// A new capture: the services drop what they hold, then the bus is read.
        /// </summary>
        public static void Start(TextReader bus)
        {
            // Raised before Connect so that subscribers drop data from the previous capture before
            // new entities arrive; the sender is null.
            ServiceStateChanged(null, new ServiceStateEventArgs(ServiceState.Ready));
            CommunicationService.Connect(bus);
        }
    }
}
