using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange
{
    /// <summary>
    /// meta.json of an exchange folder: whose entities the files hold, and the state of each
    /// attachment's file.
    /// </summary>
    public class DataExchangeMetaData
    {
        /// <summary>
        /// The entity files of an exchange folder, as ConversionJob writes them.
        /// </summary>
        public static readonly string[] EntityFileNames =
        {
            "thoughts.json", "links.json", "attachments.json", "syncpoints.json", "tombstones.json",
            "settings.json", "modificationlogs.json", "brainusers.json", "calendarevents.json",
            "fielddefinitions.json", "fieldinstances.json"
        };

        public Guid BrainId { get; set; }

        public Dictionary<Guid, AttachmentFileState> AttachmentFileStates { get; set; } =
            new Dictionary<Guid, AttachmentFileState>();

        /// <summary>
        /// Creates each entity file that the folder lacks, empty, so that an archive written by an
        /// older program reads as one with no entities of that kind.
        /// </summary>
        public void AddMissingEntityFiles(string directory)
        {
            foreach (var fileName in EntityFileNames)
            {
                var path = Path.Combine(directory, fileName);
                if (!File.Exists(path))
                    File.WriteAllText(path, "", DataExchangeConstants.ENCODING);
            }
        }
    }
}
