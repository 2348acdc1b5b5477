/*
 * Names the kinds of sub-list, with Unknown as the default 0.
 */
namespace BeltaFen.Desktop.Models
{
    internal enum SubListType
    {
        Unknown = 0,
        ShortForms = 1,
        AutoCorrections = 2,
        Events = 3
    }
}
