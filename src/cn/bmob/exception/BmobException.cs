/*
 * Exception for Bmob errors, built from a server Status, a message, or a wrapped exception.
 */
using System;
using cn.bmob.response;

namespace cn.bmob.exception
{

    /// <summary>
    /// 服务器返回的错误
    /// </summary>
    public class BmobException : Exception
    {
        public BmobException(Status status) : base(status.ToString())
        {
            // Only this constructor sets status; the other three leave it at its default value.
            this.status = status;
        }

        public BmobException(string msg) : base(msg)
        {

        }
        public BmobException(Exception real) : base(real.Message, real)
        {

        }

        public BmobException(string msg, Exception real) : base(msg, real)
        {

        }
        /// <summary>
        /// 状态码
        /// </summary>
        public Status status { get; private set; }
    }
}
