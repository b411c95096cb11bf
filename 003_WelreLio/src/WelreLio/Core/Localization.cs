using System.Collections.Generic;
using System.IO;

namespace WelreLio.Core
{
    /// <summary>
    /// The program's texts by id, from the resource Localization.txt ("id = text" lines). A text
    /// takes its arguments as string.Format does; an unknown id gives the id itself.
    /// </summary>
    public static class Localization
    {
        private static readonly Dictionary<string, string> texts = Load();

        public static string GetText(string id, params object[] args)
        {
            if (!texts.TryGetValue(id, out var text))
                return id;
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }

        private static Dictionary<string, string> Load()
        {
            var result = new Dictionary<string, string>();
            using (var stream = typeof(Localization).Assembly.GetManifestResourceStream("WelreLio.Localization.txt"))
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var separator = line.IndexOf('=');
                    if (line.StartsWith("#") || separator < 0)
                        continue;
                    result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim().Replace("\\n", "\n");
                }
            }
            return result;
        }
    }
}
