using Dorvodor.IQ.Platform;

namespace Dorvodor.PocketIQ.Main.Entities
{
    /// <summary>
    /// The architecture of the vehicle electronics on a Cummins GX-powered vehicle.
    /// </summary>
    public enum GxArchitecture
    {
        /// <summary>
        /// Vehicle has the newer GX architecture.
        /// </summary>
        New,

        /// <summary>
        /// Vehicle has the older GX architecture.
        /// </summary>
        Old,

        /// <summary>
        /// The extension gave no result. RunTest does not return None, Gx1 or Native at present;
        /// their callers handle a test that ends without a TestEnded event.
        /// </summary>
        None,

        /// <summary>
        /// A first-generation GX test, which raises no TestEnded event.
        /// </summary>
        Gx1,

        /// <summary>
        /// A native test, whose end is signalled by RunTest returning.
        /// </summary>
        Native
    }
}
