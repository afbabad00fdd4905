using System;
using System.Collections.Generic;
using System.Linq;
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

		public static IEnumerable<Exception> GetAllExceptions(this Exception ex)
		{
			var exceptions = new List<Exception>();

			for (var tempEx = ex; tempEx != null; tempEx = tempEx.InnerException)
				exceptions.Add(tempEx);

			return exceptions;
		}

        /// <summary>
        /// The messages of the exception and of each inner one, a line each.
        /// </summary>
        public static string ToFriendlyString(this Exception exception) =>
            string.Join(Environment.NewLine, exception.GetAllExceptions().Select(x => x.Message));
    }
}
