/*
 * Immutable outcome of an import. Success carries the root thought id, a count and an empty error
 * message. Failure carries Guid.Empty, a zero count and an optional message that defaults to
 * empty.
 */
using System;

namespace WelreLio.Core.DataExchange.Converters {
	public sealed class ConversionResult {
		public bool IsSuccess {
			get;
		}		
		public Guid RootThoughtId {
			get;
		}		
		public int Count {
			get;
		}		
		public string ErrorMessage {
			get;
		}

		/// <summary>
		/// Private, so results come only from the factory methods below.
		/// </summary>
		private ConversionResult(bool isSuccess, Guid rootThoughtId, int count, string errorMessage) {
			IsSuccess = isSuccess;
			RootThoughtId = rootThoughtId;
			Count = count;
			ErrorMessage = errorMessage;
		}

		public static ConversionResult Success(Guid rootThoughtId, int count) {
			return new ConversionResult(true, rootThoughtId, count, "");
		}

		public static ConversionResult Failure() {
			return new ConversionResult(false, Guid.Empty, 0, "");
		}

		public static ConversionResult Failure(string errorMessage) {
			return new ConversionResult(false, Guid.Empty, 0, errorMessage);
		}
	}
}
