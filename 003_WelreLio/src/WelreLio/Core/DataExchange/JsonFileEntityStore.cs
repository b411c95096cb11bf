using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace WelreLio.Core.DataExchange
{
    /// <summary>
    /// Entity files of the data exchange: one JSON object a line.
    /// </summary>
    public static class JsonFileEntityStore
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true
        };

        /// <summary>
        /// Reads every entity of a file; a missing file holds none.
        /// </summary>
        public static IEnumerable<T> ReadEntities<T>(string path)
        {
            var entities = new List<T>();
            if (!File.Exists(path))
                return entities;
            foreach (var line in File.ReadLines(path, DataExchangeConstants.ENCODING))
            {
                if (line.Trim().Length == 0)
                    continue;
                entities.Add(JsonSerializer.Deserialize<T>(line, options));
            }
            return entities;
        }

        /// <summary>
        /// Writes the file anew with the given entities.
        /// </summary>
        public static void WriteEntities<T>(IEnumerable<T> entities, string path)
        {
            using (var writer = new StreamWriter(path, false, DataExchangeConstants.ENCODING))
            {
                foreach (var entity in entities)
                    WriteEntity(entity, writer);
            }
        }

        public static void WriteEntity<T>(T entity, StreamWriter writer)
        {
            writer.WriteLine(JsonSerializer.Serialize(entity, entity.GetType(), options));
        }
    }
}
