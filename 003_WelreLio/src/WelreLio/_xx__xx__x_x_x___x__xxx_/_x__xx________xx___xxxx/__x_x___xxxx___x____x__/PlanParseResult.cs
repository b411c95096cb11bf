/*
 * An immutable result of plan parsing. It can only be created through Failed or Succeeded, and it
 * carries the success flag, a message, the plan id, the plan version and the parsed items.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    /// <summary>
    /// 导入用户中心计划解析结果
    /// </summary>
    public sealed class PlanParseResult
    {
        /// <summary>
        /// 是否解析成功
        /// </summary>
        public bool IsSuccess { get; }

        /// <summary>
        /// 解析失败原因
        /// </summary>
        public string FailureReason { get; }

        /// <summary>
        /// 计划ID
        /// </summary>
        public Guid PlanId { get; }

        /// <summary>
        /// 计划版本
        /// </summary>
        public int PlanVersion { get; }

        /// <summary>
        /// 条目
        /// </summary>
        public List<__xxxx_x______x_x__xx_xx.__x_xxxxxxxxxx_xx_____xx> Items { get; }

        /// <summary>
        /// The given items list is stored as a reference, not copied, so later changes the caller
        /// makes to that list show through Items.
        /// </summary>
        private PlanParseResult(bool isSuccess, string failureReason, Guid planId, int planVersion, List<__xxxx_x______x_x__xx_xx.__x_xxxxxxxxxx_xx_____xx> items)
        {
            IsSuccess = isSuccess;
            FailureReason = failureReason;
            PlanId = planId;
            PlanVersion = planVersion;
            Items = items;
        }

        /// <summary>
        /// 计划内容解析失败
        /// </summary>
        public static PlanParseResult Failed(string failureReason)
        {
            // A failure always carries an empty, non-null items list, so callers can iterate Items
            // without a null check.
            return new PlanParseResult(false, failureReason, Guid.Empty, 0, new List<__xxxx_x______x_x__xx_xx.__x_xxxxxxxxxx_xx_____xx>());
        }

        /// <summary>
        /// 计划内容解析成功
        /// </summary>
        public static PlanParseResult Succeeded(string message, Guid planId, int planVersion, List<__xxxx_x______x_x__xx_xx.__x_xxxxxxxxxx_xx_____xx> items)
        {
            // In a success, the message is stored in FailureReason, because this result has no
            // separate message field.
            return new PlanParseResult(true, message, planId, planVersion, items);
        }
    }
}
