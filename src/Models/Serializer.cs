/*
 * Saves objects to JSON files and loads them back through one shared JsonSerializer set up in the
 * static constructor. Output is indented, null members are left out, and dates are written as
 * JavaScript Date constructors. Load returns the default of T when the file does not exist.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.IO;

namespace BeltaFen.Desktop.Models
{
    static class Serializer
    {
        private static string DATABASE_NAME = "database.json";

        private static readonly JsonSerializer JsonSerializer;

        static Serializer()
        {
            JsonSerializer = new JsonSerializer
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore
            };
            // Dates are written as new Date(milliseconds), not as ISO strings. Files are read back
            // with this same serializer, so Save and Load stay in step.
            JsonSerializer.Converters.Add(new JavaScriptDateTimeConverter());
        }

        internal static void Save(string fileName, Object data)
        {
            // Creates the file, or overwrites an existing one, and disposes both writers when
            // serializing ends.
            using (StreamWriter sw = new StreamWriter(fileName))
            using (JsonWriter writer = new JsonTextWriter(sw))
            {
                JsonSerializer.Serialize(writer, data);
            }
        }

        internal static T Load<T>(string fileName)
        {
            // A missing file gives null for reference types and the zero value for value types,
            // with no exception.
            if (!File.Exists(fileName)) return default;

            using (StreamReader sr = new StreamReader(fileName))
            using (JsonReader reader = new JsonTextReader(sr))
            {
                return JsonSerializer.Deserialize<T>(reader);
            }
        }
    }
}
