/*
 * These tests pin down the selection service's observable behaviour by recording every raised
 * event as "kind id" in a list and comparing it with the expected order. They cover the shared
 * instance, changed versus updated, null selections, trace lines, suppression and refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using Nokia.CareSuite.Connectivity;
using Stubs;
using Xunit;

namespace Tests
{
    public class SelectedConnectionTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each fact, so every test gets its own container
        /// and shared instance. Each test therefore starts with an empty log and no selection.
        /// </summary>
        private readonly CompositionContainer container = new CompositionContainer(new AssemblyCatalog(typeof(SelectedConnection).Assembly));
        private readonly List<string> events = new List<string>();
        private readonly ISelectedConnection selected;
        private readonly ISelectedConnectionControl control;

        public SelectedConnectionTests()
        {
            selected = container.GetExportedValue<ISelectedConnection>();
            control = container.GetExportedValue<ISelectedConnectionControl>();
            selected.ConnectionChanged += (sender, e) => events.Add("changed " + Id(e));
            selected.ConnectionUpdated += (sender, e) => events.Add("updated " + Id(e));
            control.RefreshRequested += (sender, e) => events.Add("refresh " + Id(e));
        }

        private static string Id(SelectedConnectionEventArgs e)
        {
            // A null connection is logged as "null", so clearing the selection shows up as
            // "changed null" or "updated null".
            return e.Connection != null ? e.Connection.ConnectionId : "null";
        }

        [Fact]
        public void BothExportsAreOneInstance()
        {
            // A second GetExportedValue returns the same reference, so the part is shared within
            // one container.
            Assert.Same(selected, control);
            Assert.Same(selected, container.GetExportedValue<ISelectedConnection>());
        }

        [Fact]
        public void SelectingRaisesChangedByIdAndUpdatedForSameId()
        {
            selected.Connection = new DeviceConnection("A");
            // This is a distinct object with the same id A, and it yields "updated A" rather than
            // "changed A".
            selected.Connection = new DeviceConnection("A");
            selected.Connection = new DeviceConnection("B");
            Assert.Equal(new[] { "changed A", "updated A", "changed B" }, events);

            // This handler runs on the next change, and its exception reaches the setter's caller
            // rather than being swallowed.
            selected.ConnectionChanged += (sender, e) => { throw new TimeoutException(); };
            Assert.Throws<TimeoutException>(() => selected.Connection = new DeviceConnection("C"));
        }

        [Fact]
        public void NullIsASelectionAndNullOverNullIsAnUpdate()
        {
            // The initial unset state counts as equal to null, so the first null selection is an
            // update.
            selected.Connection = null;
            selected.Connection = new DeviceConnection("A");
            selected.Connection = null;
            Assert.Equal(new[] { "updated null", "changed A", "changed null" }, events);
        }

        [Fact]
        public void EachSelectionWritesATraceLine()
        {
            var writer = new StringWriter();
            var listener = new TextWriterTraceListener(writer);
            Trace.Listeners.Add(listener);
            try
            {
                selected.Connection = new DeviceConnection("A");
                selected.Connection = new DeviceConnection("A");
                selected.Connection = null;
            }
            finally
            {
                // Trace.Listeners is global, so the listener is removed even when an assertion or
                // setter throws.
                Trace.Listeners.Remove(listener);
            }

            // Lines carry the category "SelectedConnection", and a null selection reads "No
            // connection". Newlines are normalised so the expected text matches on any platform.
            Assert.Equal(
                "SelectedConnection: Selected connection changed: ConnectionId: A\n" +
                "SelectedConnection: Selected connection updated: ConnectionId: A\n" +
                "SelectedConnection: Selected connection changed: ConnectionId: No connection\n",
                writer.ToString().Replace(Environment.NewLine, "\n"));
        }

        [Fact]
        public void SuppressBlocksEverySelectionUntilResumed()
        {
            var a = new DeviceConnection("A");
            selected.Connection = a;
            selected.SuppressEvents();

            // While suppressed, the setter throws for any value, even the same id A, and the
            // selection keeps the original object.
            var blocked = Assert.Throws<InvalidOperationException>(() => selected.Connection = new DeviceConnection("B"));
            Assert.Equal("Connection selection is blocked.", blocked.Message);
            Assert.Same(a, selected.Connection);
            Assert.Throws<InvalidOperationException>(() => selected.Connection = new DeviceConnection("A"));
            Assert.Same(a, selected.Connection);

            selected.ResumeEvents();
            selected.Connection = new DeviceConnection("B");
            // Blocked attempts raise nothing, and ResumeEvents adds no refresh entry.
            Assert.Equal(new[] { "changed A", "changed B" }, events);
        }

        [Fact]
        public void RefreshRaisesRefreshRequestedEvenWhileSuppressed()
        {
            selected.Connection = new DeviceConnection("A");
            selected.SuppressEvents();
            selected.Refresh();
            // Refresh reports the current connection A even though events are suppressed.
            Assert.Equal(new[] { "changed A", "refresh A" }, events);
        }

#pragma warning disable CS0618
        [Fact]
        public void ObsoleteSuppressEventsBlocksAndResumesWithRefresh()
        {
            selected.Connection = new DeviceConnection("A");
            selected.SuppressEvents(true);
            Assert.Throws<InvalidOperationException>(() => selected.Connection = new DeviceConnection("B"));

            selected.SuppressEvents(false);
            selected.Connection = new DeviceConnection("B");
            // Passing false resumes and raises a refresh for A before the next change is logged.
            Assert.Equal(new[] { "changed A", "refresh A", "changed B" }, events);
        }
#pragma warning restore CS0618
    }
}
