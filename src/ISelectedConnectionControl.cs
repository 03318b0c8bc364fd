/*
 * Lets listeners hear when a refresh of the current connection selection is requested.
 */
using System;

namespace Nokia.CareSuite.Connectivity
{
    public interface ISelectedConnectionControl
    {
        event EventHandler<SelectedConnectionEventArgs> RefreshRequested;
    }
}
