using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// An item of the converter plugin
    /// </summary>
    public sealed class ConverterRecord
    {
        /// <summary>
        /// The file record ID
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// The file record name
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Text-based content of the record, used only in case IsZipped == false
        /// </summary>
        public string Text { get; }


        /// <summary>
        /// Indicates whether the record consists of zipped files
        /// </summary>
        public bool IsZipped { get; }

        /// <summary>
        /// Files of the record if IsZipped == true
        /// </summary>
        public List<RecordFile> Files { get; }


        /// <summary>
        /// Private hidden constructor
        /// </summary>
        ConverterRecord(Guid id, string name, string text, bool isZipped,
            List<RecordFile> files)
        {
            Id = id;
            Name = name;
            Text = text;
            IsZipped = isZipped;
            Files = files;
        }


        /// <summary>
        /// Create the new text-based record
        /// </summary>
        public static ConverterRecord CreateText(string text)
        {
            return new ConverterRecord(Guid.Empty, "", text, false, new List<RecordFile>());
        }


        /// <summary>
        /// Create the new zipped record
        /// </summary>
        public static ConverterRecord CreateZipped(Guid id, string name, Guid fileId)
        {
            return new ConverterRecord(id, name,
                        "", true,
                         new List<RecordFile>() {
                        new RecordFile(
                            id, fileId, RecordFileKind.Zip)
                             });
        }

        /// <summary>
        /// Create the new zipped record with the given files
        /// </summary>
        public static ConverterRecord CreateZipped(Guid id, string name, List<RecordFile> files)
        {
            return new ConverterRecord(id, name, "", true, files);
        }

    }
}
