// Stands in for Helper of the inWebo in-document library: reads an embedded script.
using System.IO;
using System.Reflection;

namespace inWebo
{
    public static class Helper
    {
        public static string GetResourceContent(Assembly assembly, string name)
        {
            using (Stream stream = assembly.GetManifestResourceStream(name))
            using (StreamReader reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
