/*
 * Carries the connection, which may be null, that a selection event refers to; it is fixed at
 * construction.
 */
using System;
using Nokia.CareSuite.Diagnostics;

namespace Nokia.CareSuite.Connectivity
{
    public class SelectedConnectionEventArgs : EventArgs
    {
        public SelectedConnectionEventArgs(IConnection connection)
        {
            Connection = connection;
        }

        public IConnection Connection { get; private set; }
    }
}
