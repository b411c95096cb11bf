using System;

namespace WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._______xxx__xxx_xxx_xx_
{
    /// <summary>
    /// Result of import operation.
    /// </summary>
    public sealed class ImportResult
    {
        /// <summary>
        /// Gets a value indicating whether the operation succeeded.
        /// </summary>
        public bool IsSuccess { get; }

        /// <summary>
        /// Gets the source id.
        /// </summary>
        public Guid SourceId { get; }

        /// <summary>
        /// Gets the total number of thoughts.
        /// </summary>
        public int TotalThoughts { get; }

        /// <summary>
        /// Gets the data as string.
        /// </summary>
        public string Data { get; }

        /// <summary>
        /// Initialize a new instance of <see cref="ImportResult"/> class.
        /// </summary>
        /// <param name="isSuccess">Whether the operation succeeded.</param>
        /// <param name="sourceId">The source id.</param>
        /// <param name="totalThoughts">The total number of thoughts.</param>
        /// <param name="data">The data as string.</param>
        private ImportResult(bool isSuccess, global::System.Guid sourceId, int totalThoughts, string data)
        {
            this.IsSuccess = isSuccess;
            this.SourceId = sourceId;
            this.TotalThoughts = totalThoughts;
            this.Data = data;
        }

        /// <summary>
        /// Return a success import operation.
        /// </summary>
        /// <param name="sourceId">The source id.</param>
        /// <param name="totalThoughts">The total number of thoughts.</param>
        /// <returns>An instance of <see cref="ImportResult"/> class.</returns>
        public static ImportResult Success(global::System.Guid sourceId, int totalThoughts)
        {
            return new ImportResult(true, sourceId, totalThoughts, "");
        }
        /// <summary>
        /// Return a failed import operation.
        /// </summary>
        /// <returns>An instance of <see cref="ImportResult"/> class.</returns>
        public static ImportResult Fail()
        {
            return new ImportResult(false, Guid.Empty, 0, "");
        }
        public static ImportResult Fail(string message)
        {
            return new ImportResult(false, Guid.Empty, 0, message);
        }
    }
}
