/*
 * Decides whether an exception, or any exception returned by GetAllExceptions for it, points to a
 * network or cancellation problem rather than a server answer. Types are matched exactly against
 * the handler table, so a subclass of a listed type is not recognised unless it is listed itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Common.Runtime.ExceptionServices;

namespace Common.Xamarin.Forms.Authentication
{
	public static class ExceptionExtensions
	{
		public static bool IsConnectivityProblem(this Exception exception)
		{
			if (exception == null) return false;

			var exceptions = exception.GetAllExceptions();
			var exTypes = exceptions.Select(t => new { type = t.GetType(), exception = t });

			return ExceptionTypeHandlers.Keys.Intersect(exTypes.Select(et => et.type))
				.Any(exType => exTypes.Any(et => et.type == exType && ExceptionTypeHandlers[exType](et.exception)));
		}

		/// <summary>
		/// A WebException counts unless it is a protocol error carrying an HTTP 500 or 400
		/// response; the other listed types always count.
		/// </summary>
		private static Dictionary<Type, Func<Exception, bool>> ExceptionTypeHandlers =
			new Dictionary<Type, Func<Exception, bool>>
			{
				{typeof (WebException),x => !(((WebException)x).Status == WebExceptionStatus.ProtocolError && ((WebException)x).Response is HttpWebResponse && new []{ HttpStatusCode.InternalServerError, HttpStatusCode.BadRequest }.Contains(((HttpWebResponse)((WebException)x).Response).StatusCode))},
				{typeof (System.Net.Http.HttpRequestException), x => true},
				{typeof(System.Net.Sockets.SocketException), x => true},
				{typeof(System.Threading.Tasks.TaskCanceledException), x => true},
                {typeof(System.OperationCanceledException), x => true}
            };
	}
}
