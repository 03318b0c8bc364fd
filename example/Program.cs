/*
 * Builds the selection service with MEF from the assembly that holds SelectedConnection, and
 * prints each of its three events to the console alongside trace output. It then selects one new
 * connection per command-line argument. Finally it suppresses events and tries to clear the
 * selection, printing the InvalidOperationException message that the tests expect while
 * suppressed. After that it resumes, requests a refresh and clears the selection.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using Nokia.CareSuite.Connectivity;
using Stubs;

namespace Example
{
    /// <summary>
    /// Does the host's part: composes the selected connection and selects a stand-in connection
    /// for each argument, the argument being its id.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var container = new CompositionContainer(new AssemblyCatalog(typeof(SelectedConnection).Assembly));
            // The tests assert that both interfaces resolve to the same object, so handlers
            // attached through either one observe a single selection.
            var selected = container.GetExportedValue<ISelectedConnection>();
            var control = container.GetExportedValue<ISelectedConnectionControl>();

            Trace.Listeners.Add(new ConsoleTraceListener());
            selected.ConnectionChanged += (sender, e) => Print("Connection changed", e);
            selected.ConnectionUpdated += (sender, e) => Print("Connection updated", e);
            control.RefreshRequested += (sender, e) => Print("Refresh requested", e);

            foreach (var id in args)
            {
                // The tests show that selections are compared by ConnectionId, so the arguments "A
                // A B" print changed A, updated A and changed B.
                selected.Connection = new DeviceConnection(id);
            }

            selected.SuppressEvents();
            try
            {
                selected.Connection = null;
            }
            catch (InvalidOperationException exception)
            {
                Console.WriteLine(exception.Message);
            }

            selected.ResumeEvents();
            selected.Refresh();
            selected.Connection = null;
        }

        private static void Print(string what, SelectedConnectionEventArgs e)
        {
            Console.WriteLine("{0}: {1}", what, e.Connection != null ? e.Connection.ConnectionId : "no connection");
        }
    }
}
