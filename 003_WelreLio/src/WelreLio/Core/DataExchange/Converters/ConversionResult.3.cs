using System;
using System.Xml.Serialization;

namespace  WelreLio.Core.DataExchange.Converters
{
	/// <summary>
	/// 数据转换结果
	/// </summary>
	public sealed class ConversionResult
	{
		/// <summary>
		/// 处理是否成功
		/// </summary>
		public bool Success { get; }

		/// <summary>
		/// 根脑图的ID
		/// </summary>
		public Guid BrainId { get; }

		/// <summary>
		/// 根主题的ID
		/// </summary>
		public int RootTopicId { get; }

		/// <summary>
		/// 报错信息
		/// </summary>
		public string Message { get; }

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="success"></param>
		/// <param name="brainID"></param>
		/// <param name="rootTopicID"></param>
		/// <param name="message"></param>
		private ConversionResult(bool success, Guid brainID, int rootTopicID, string message)
		{
			this.Success = success;
			this.BrainId = brainID;
			this.RootTopicId = rootTopicID;
			this.Message = message;
		}

		/// <summary>
		/// 生成成功的结果
		/// </summary>
		/// <param name="brainID"></param>
		/// <param name="rootTopicID"></param>
		/// <returns></returns>
		public static ConversionResult Succeed(Guid brainID, int rootTopicID)
		{
			return new ConversionResult(true, brainID, rootTopicID, "");
		}

		/// <summary>
		/// 生成失败的结果
		/// </summary>
		/// <returns></returns>
		public static ConversionResult Fail()
		{
			return new ConversionResult(false, Guid.Empty, 0, "");
		}

        /// <summary>
        /// 生成失败的结果
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static ConversionResult Fail(string message)
		{
			return new ConversionResult(false, Guid.Empty, 0, message);
		}
	}

}
