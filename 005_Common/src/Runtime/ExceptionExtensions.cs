using System;
using System.Runtime.ExceptionServices;

namespace Common.Runtime.ExceptionServices
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Rethrows the exception keeping the stack trace it was first thrown with.
        /// </summary>
        public static void Throw(this Exception exception) =>
            ExceptionDispatchInfo.Capture(exception).Throw();
    }
}
