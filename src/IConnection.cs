namespace Nokia.CareSuite.Diagnostics
{
    /// <summary>
    /// A link to a device, handed in by the library's callers.
    /// </summary>
    public interface IConnection
    {
        string ConnectionId { get; }
    }
}
