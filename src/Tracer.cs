using System.Diagnostics;

namespace Nokia.CareSuite.Diagnostics
{
    /// <summary>
    /// Writes trace lines tagged with the name of T.
    /// </summary>
    public static class Tracer<T>
    {
        public static void WriteInformation(string format, params object[] args)
        {
            Trace.WriteLine(string.Format(format, args), typeof(T).Name);
        }
    }
}
