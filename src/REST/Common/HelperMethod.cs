using System.IO;
using Newtonsoft.Json;

namespace RegistrationSystem.REST.Common
{
    public static class HelperMethod
    {
        /// <summary>
        /// Fills obj from the JSON request body.
        /// </summary>
        public static void StreamToMethod<T>(Stream stream, T obj)
        {
            string body = new StreamReader(stream).ReadToEnd();
            if (!string.IsNullOrWhiteSpace(body))
                JsonConvert.PopulateObject(body, obj);
        }
    }
}
