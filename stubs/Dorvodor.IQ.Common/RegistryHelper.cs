// Stand-in for Dorvodor.IQ.Common.RegistryHelper (the maker's registry flush on Windows CE). Mono writes
// each registry key to its file when the key is closed, so there is nothing left to flush.
namespace Dorvodor.IQ.Common
{
    public enum RegistryHandle
    {
        LocalMachine
    }

    public static class RegistryHelper
    {
        public static void Flush(RegistryHandle handle)
        {
        }
    }
}
