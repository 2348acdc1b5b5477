using Newtonsoft.Json;

namespace BeltaFen.Desktop
{
    /// <summary>
    /// Two objects are alike when they serialize to the same JSON; a null side never is.
    /// </summary>
    internal static class JsonComparer
    {
        internal static bool Compare(object a, object b)
        {
            if (a == null || b == null) return false;

            return JsonConvert.SerializeObject(a) == JsonConvert.SerializeObject(b);
        }
    }
}
