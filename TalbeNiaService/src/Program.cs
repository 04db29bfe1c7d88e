/*
 * Runs the bus services over capture files named on the command line and prints what the control
 * layer reports. ServiceManager is initialized once, and console output is hooked to the control
 * layer's events. Then, for each file, the file is recorded in the recently used profile, read
 * through ServiceManager.Start, and followed by a printout of the control units, the current
 * project and the indoor total. The recently used list is printed last.
 */
using System;
using System.IO;
using TalbeNia.Shared;

namespace TalbeNia.Service
{
    /// <summary>
    /// Reads each capture of the bus named in args and prints its control units, then the recent files.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            ServiceManager.Initialize();
            ControlLayerService controlLayer = ServiceManager.ControlLayerService;

            controlLayer.ControlUnitAdded += delegate(object sender, ControlUnitAddedEventArgs e)
            {
                Console.WriteLine("Control unit added: {0}", e.ControlUnit);

                // While nothing is selected, the added unit becomes the selection; units added
                // later leave the selection alone.
                if (controlLayer.SelectedControlUnit == null)
                {
                    controlLayer.setSelectedControlUnit(e.ControlUnit.Address);
                }
            };
            controlLayer.ControlUnitChanged += delegate(object sender, ControlUnitChangedEventArgs e)
            {
                // The cast to object lets ?? print "-" when there was no previous unit.
                Console.WriteLine("Control unit changed: {0} -> {1}", (object)e.OldControlUnit ?? "-", e.NewControlUnit);
            };
            controlLayer.EntityReceived += delegate(object sender, ControlUnitDataEntityEventArgs e)
            {
                Console.WriteLine("{0} {1} {2} {3}", (object)e.ControlUnit ?? "-", e.DataEntity.NSenderAddress, e.DataEntity.ID, e.DataEntity.TextValue);
            };

            RecentlyUsedProfile profile = new RecentlyUsedProfile();

            foreach (string file in args)
            {
                profile.Insert(file);

                // The reader is disposed after Start returns, and Start returns only after the
                // whole file has been read.
                using (StreamReader reader = new StreamReader(file))
                {
                    ServiceManager.Start(reader);
                }

                foreach (ControlUnit controlUnit in controlLayer.ControlUnits.Values)
                {
                    Console.WriteLine("{0}: model {1}", controlUnit, controlUnit.ModelName);
                }

                // CurrentProject can be null, since Initialize sets it to null.
                Console.WriteLine("Project: {0}", ServiceManager.CurrentProject == null ? "none" : ServiceManager.CurrentProject.Name);
                Console.WriteLine("Total indoors: {0}", ServiceManager.ReservedWordService.TotalIndoors);
            }

            foreach (RecentlyUsedFileInfo file in profile.RecentlyUsedList)
            {
                Console.WriteLine("Recent: {0}", file.FileName);
            }
        }
    }
}
