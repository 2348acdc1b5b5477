/*
 * Holds three internal string constants, each a version string for a named component.
 */
namespace ZaltaTor
{
    internal class ProcessedByFody
    {
        internal const string FodyVersion = "6.1.0.0";
        internal const string PropertyChanged = "3.2.6.0";
        internal const string Throttle = "1.5.0.0";
    }
}
