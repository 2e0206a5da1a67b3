// Stand-in for Dorvodor.IQ.Common.UnitOfMeasure (the maker's utility library).
namespace Dorvodor.IQ.Common
{
    public enum UnitOfMeasure
    {
        English = 0,
        Metric = 1,
        Standard = English
    }
}
