/*
 * Keeps the one selected connection and reports every assignment to it. The setter compares
 * connection ids to choose between ConnectionChanged and ConnectionUpdated, so re-assigning an
 * object with the same id counts as an update. A shared suppression flag makes any assignment
 * throw until it is cleared. Refresh, and the obsolete SuppressEvents(false), raise
 * RefreshRequested with the current connection through the control interface.
 */
using System;
using System.ComponentModel.Composition;
using Nokia.CareSuite.Diagnostics;

namespace Nokia.CareSuite.Connectivity
{
    /// <summary>
    /// Exported under both interfaces via MEF, so the selection consumers and the refresh listeners
    /// can be handed the same instance.
    /// </summary>
    [Export(typeof(ISelectedConnection))]
    [Export(typeof(ISelectedConnectionControl))]
    public sealed class SelectedConnection : ISelectedConnection, ISelectedConnectionControl
    {
        private IConnection connection;
        private bool suppressEvents;

        public event EventHandler<SelectedConnectionEventArgs> ConnectionChanged;
        public event EventHandler<SelectedConnectionEventArgs> ConnectionUpdated;
        public event EventHandler<SelectedConnectionEventArgs> RefreshRequested;

        public IConnection Connection
        {
            get { return connection; }
            set
            {
                // Example: replacing a connection with another object whose ConnectionId is the
                // same takes the else branch and raises ConnectionUpdated, not ConnectionChanged.
                if (IsConnectionChanged(value, connection))
                {
                    // The flag is checked before the field is written, so a blocked assignment
                    // leaves the previous connection and raises no event.
                    if (suppressEvents)
                    {
                        throw new InvalidOperationException("Connection selection is blocked.");
                    }

                    connection = value;

                    Tracer<SelectedConnection>.WriteInformation("Selected connection changed: ConnectionId: {0}", connection != null ? connection.ConnectionId : "No connection");

                    RaiseEvent(ConnectionChanged, new SelectedConnectionEventArgs(connection));
                }
                else
                {
                    if (suppressEvents)
                    {
                        throw new InvalidOperationException("Connection selection is blocked.");
                    }

                    connection = value;

                    Tracer<SelectedConnection>.WriteInformation("Selected connection updated: ConnectionId: {0}", connection != null ? connection.ConnectionId : "No connection");

                    RaiseEvent(ConnectionUpdated, new SelectedConnectionEventArgs(connection));
                }
            }
        }

        [Obsolete("Use SuppressEvents() instead of SuppressEvents(true). Use ResumeEvents() and then Refresh() instead of SuppressEvents(false).")]
        public void SuppressEvents(bool suppress)
        {
            suppressEvents = suppress;

            // Clearing the flag here also raises RefreshRequested, the same as ResumeEvents
            // followed by Refresh.
            if (!suppress)
            {
                RaiseEvent(RefreshRequested, new SelectedConnectionEventArgs(Connection));
            }
        }

        public void SuppressEvents()
        {
            suppressEvents = true;
        }

        public void ResumeEvents()
        {
            suppressEvents = false;
        }

        /// <summary>
        /// Raises RefreshRequested whether or not events are suppressed, since the flag only blocks
        /// assignment.
        /// </summary>
        public void Refresh()
        {
            RaiseEvent(RefreshRequested, new SelectedConnectionEventArgs(Connection));
        }

        /// <summary>
        /// A null connection is mapped to an empty id, so assigning null over null is treated as an
        /// update.
        /// </summary>
        private bool IsConnectionChanged(IConnection newConnection, IConnection oldConnection)
        {
            var newId = newConnection != null ? newConnection.ConnectionId : string.Empty;
            var oldId = oldConnection != null ? oldConnection.ConnectionId : string.Empty;

            return newId != oldId;
        }

        /// <summary>
        /// The handler is passed as an argument, so the invocation list is captured at the call;
        /// with no subscribers nothing happens.
        /// </summary>
        private void RaiseEvent<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
