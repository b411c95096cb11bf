using System;

namespace WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._______xxx__xxx_xxx_xx_
{
    /// <summary>
    /// Result of import.
    /// </summary>
    public sealed class EntriesImportResult
    {
        /// <summary>
        /// Gets a value indicating whether result is success.
        /// </summary>
        public bool IsSuccess { get; }

        /// <summary>
        /// Gets the import message.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Gets the source id.
        /// </summary>
        public Guid SourceId { get; }

        /// <summary>
        /// Gets the number of imported entry.
        /// </summary>
        public int ImportedCount { get; }

        /// <summary>
        /// Gets imported entries.
        /// </summary>
        public System.Collections.Generic.List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_xxx_xx_x___xx___xx_x_> Entries { get; }

        /// <summary>
        /// Initialize a new instance of <see cref="EntriesImportResult"/> class.
        /// </summary>
        /// <param name="isSuccess">Determine whether result is success or not.</param>
        /// <param name="message">The message that describe the import operation.</param>
        /// <param name="sourceId">The source id.</param>
        /// <param name="importedCount">The total entry imported.</param>
        /// <param name="entries">The list of imported entries.</param>
        private EntriesImportResult(bool isSuccess, string message, global::System.Guid sourceId, int importedCount, global::System.Collections.Generic.List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_xxx_xx_x___xx___xx_x_> entries)
        {
            this.IsSuccess = isSuccess;
            this.Message = message;
            this.SourceId = sourceId;
            this.ImportedCount = importedCount;
            this.Entries = entries;
        }

        /// <summary>
        /// Return a fail import task.
        /// </summary>
        /// <param name="reason">The fail reason.</param>
        /// <returns>An instance of <see cref="EntriesImportResult"/> class.</returns>
        public static EntriesImportResult Fail(string reason)
        {
            return new EntriesImportResult(false, reason, Guid.Empty, 0, new System.Collections.Generic.List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_xxx_xx_x___xx___xx_x_>());
        }

        /// <summary>
        /// Return a succeeded import task.
        /// </summary>
        /// <param name="message">The message that describe the import operation.</param>
        /// <param name="sourceId">The source id.</param>
        /// <param name="importedCount">The total entry imported.</param>
        /// <param name="entries">The list of import entry.</param>
        /// <returns>An instance of <see cref="EntriesImportResult"/> class.</returns>
        public static EntriesImportResult Success(string message, global::System.Guid sourceId, int importedCount, global::System.Collections.Generic.List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._x_xxx_xx_x___xx___xx_x_> entries)
        {
            return new EntriesImportResult(true, message, sourceId, importedCount, entries);
        }
    }
}
