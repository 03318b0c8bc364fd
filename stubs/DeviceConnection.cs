// Stand-in for a device link's connection, for the example and the tests; no part of the library.
using Nokia.CareSuite.Diagnostics;

namespace Stubs
{
    public class DeviceConnection : IConnection
    {
        public DeviceConnection(string connectionId)
        {
            ConnectionId = connectionId;
        }

        public string ConnectionId { get; private set; }
    }
}
