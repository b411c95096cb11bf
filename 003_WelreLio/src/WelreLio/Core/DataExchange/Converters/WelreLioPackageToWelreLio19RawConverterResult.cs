using System;
using System.Collections.Generic;

using WelreLio.Core.Model;
#nullable enable
namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class WelreLioPackageToWelreLio19RawConverterResult
    {
        /// <summary>
        /// Gets a value indicating whether the conversion was successful.
        /// </summary>
        public bool Succeeded { get; }

        /// <summary>
        /// Gets an error message in case the conversion was not successful.
        /// </summary>
        public string ErrorMessage { get; }

        /// <summary>
        /// Gets a target ID of the target brain in WelreLio 19 format.
        /// </summary>
        public Guid TargetBrainId { get; }

        /// <summary>
        /// Gets an ID of a data request for the resulting target brain in WelreLio 19 format.
        /// </summary>
        public int DataRequestId { get; }

        /// <summary>
        /// Gets a list of export tasks.
        /// </summary>
        public List<ExportTask> ExportTasks { get; }

        private WelreLioPackageToWelreLio19RawConverterResult(bool succeeded, string errorMessage, Guid targetBrainId, int dataRequestId, List<ExportTask> exportTasks)
        {
            Succeeded = succeeded;
            ErrorMessage = errorMessage;
            TargetBrainId = targetBrainId;
            DataRequestId = dataRequestId;
            ExportTasks = exportTasks;
        }
        /// <summary>
        /// Returns result that indicates an error.
        /// </summary>
        /// <param name="errorMessage">Details on the error occurance.</param>
        public static WelreLioPackageToWelreLio19RawConverterResult Failure(string errorMessage) => new WelreLioPackageToWelreLio19RawConverterResult(false, errorMessage, Guid.Empty, 0,
            new List<ExportTask>());
        /// <summary>
        /// Returns succesful conversion result result.
        /// </summary>
        /// <param name="message">A message related to the conversion.</param>
        /// <param name="targetBrainId">Target ID of the target brain in WelreLio 19 format.</param>
        /// <param name="dataRequestId">An ID of a data request for the resulting target brain in WelreLio 19 format.</param>
        /// <param name="exportTasks">A list of export tasks, if present.</param>
        public static WelreLioPackageToWelreLio19RawConverterResult Success(string message, Guid targetBrainId, int dataRequestId, List<ExportTask> exportTasks) => new WelreLioPackageToWelreLio19RawConverterResult(true, message, targetBrainId, dataRequestId, exportTasks);
    }
}
