using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.App;

namespace WelreLio.Tests
{
    /// <summary>
    /// Runs the start's commands on a data folder of its own, as a user would.
    /// </summary>
    public sealed class Start : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "welrelio-test-" + Guid.NewGuid().ToString("N"));

        public string DataFolder => Path.Combine(Folder, "data");

        public Start()
        {
            Directory.CreateDirectory(Folder);
        }

        public (int Code, string Output) Run(params string[] args)
        {
            var output = new StringWriter();
            var code = new Commands(output).Run(new[] { "--data", DataFolder }.Concat(args).ToArray());
            return (code, output.ToString());
        }

        public string Write(string name, string text)
        {
            var path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Imports a source and returns the new brain's id.
        /// </summary>
        public Guid Import(params string[] args)
        {
            var (code, output) = Run(new[] { "import" }.Concat(args).ToArray());
            if (code != 0)
                throw new InvalidOperationException(output);
            return Guid.Parse(Regex.Match(output, @"Brain ([0-9a-f-]{36})").Groups[1].Value);
        }

        /// <summary>
        /// The id of the thought that "search" finds by this name.
        /// </summary>
        public Guid Find(Guid brainId, string name)
        {
            var (_, output) = Run("search", brainId.ToString(), name);
            var line = output.Split('\n').First(l => l.TrimEnd().EndsWith("  " + name));
            return Guid.Parse(line.Substring(0, 36));
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
