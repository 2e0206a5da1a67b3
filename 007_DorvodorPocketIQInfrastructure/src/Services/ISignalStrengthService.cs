namespace Dorvodor.PocketIQ.Infrastructure.Services
{
    /// <summary>
    /// Watches the wireless signal strength.
    /// </summary>
    public interface ISignalStrengthService
    {
        void Start();

        void Stop();
    }
}
