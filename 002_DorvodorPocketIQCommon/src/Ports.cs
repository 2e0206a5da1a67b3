namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// Port numbers stored in <see cref="Printer.Port"/>.
    /// </summary>
    public static class Ports
    {
        public const int USB = 18;
    }
}
