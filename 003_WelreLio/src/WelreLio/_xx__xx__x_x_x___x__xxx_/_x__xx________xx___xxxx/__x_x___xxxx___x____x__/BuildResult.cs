/*
 * An immutable result of a build. The private constructor can only be reached through the three
 * static factories, so an instance is either a success with a data id and a count, or a failure
 * with Guid.Empty and a zero count.
 */
using System;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    /// <summary>
    /// 计划构建结果
    /// </summary>
    public sealed class BuildResult
    {
        /// <summary>
        /// 是否解析成功
        /// </summary>
        public bool IsSuccess { get; }

        /// <summary>
        /// 资料ID
        /// </summary>
        public Guid DataId { get; }

        /// <summary>
        /// The caller sets this through Succeeded; both Failed overloads fix it at zero.
        /// </summary>
        public int Count { get; }

        /// <summary>
        /// 解析失败原因
        /// </summary>
        public string FailureReason { get; }

        private BuildResult(bool isSuccess, Guid dataId, int count, string failureReason)
        {
            IsSuccess = isSuccess;
            DataId = dataId;
            Count = count;
            FailureReason = failureReason;
        }

        /// <summary>
        /// 构建成功
        /// </summary>
        public static BuildResult Succeeded(Guid dataId, int count)
        {
            return new BuildResult(true, dataId, count, "");
        }

        /// <summary>
        /// 未登录租赁计划
        /// </summary>
        public static BuildResult Failed()
        {
            // This failure carries no reason text; DataId and Count are the same as in the
            // overload that takes a reason.
            return new BuildResult(false, Guid.Empty, 0, "");
        }

        /// <summary>
        /// 租赁计划解析失败
        /// </summary>
        public static BuildResult Failed(string failureReason)
        {
            return new BuildResult(false, Guid.Empty, 0, failureReason);
        }
    }
}
