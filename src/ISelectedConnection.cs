/*
 * Declares the holder of the currently selected connection: callers assign Connection and listen
 * for change or update events, and can block further assignment with SuppressEvents until
 * ResumeEvents.
 */
using System;
using Nokia.CareSuite.Diagnostics;

namespace Nokia.CareSuite.Connectivity
{
    public interface ISelectedConnection
    {
        event EventHandler<SelectedConnectionEventArgs> ConnectionChanged;
        event EventHandler<SelectedConnectionEventArgs> ConnectionUpdated;

        IConnection Connection { get; set; }

        [Obsolete("Use SuppressEvents() instead of SuppressEvents(true). Use ResumeEvents() and then Refresh() instead of SuppressEvents(false).")]
        void SuppressEvents(bool suppress);

        void SuppressEvents();
        void ResumeEvents();
        void Refresh();
    }
}
