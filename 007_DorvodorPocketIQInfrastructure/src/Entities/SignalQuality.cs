namespace Dorvodor.PocketIQ.Infrastructure.Entities
{
    /// <summary>
    /// Wireless signal quality. The title bar has four signal images, so VeryGood shows as Good.
    /// </summary>
    public enum SignalQuality
    {
        NoSignal,
        Poor,
        Fair,
        Good,
        VeryGood = Good,
        Excellent
    }
}
