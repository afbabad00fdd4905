/*
 * Builds an exception whose inner exception carries an indented JSON dump of the dispatched
 * object. The public constructor keeps the caller's message and nests a private instance whose
 * message is that dump, wrapping the original failure.
 */
using System;
using System.Runtime.Serialization;

using Common.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Common.Commands
{
	public class DispatchException : Exception
	{
		private DispatchException(object obj, Exception innerException)
						: base(GenerateMessage(obj), innerException) {}

		public DispatchException(string message, object obj, Exception innerException)
						: base(message, new DispatchException(obj, innerException)) {}

		protected DispatchException(SerializationInfo info,
													StreamingContext context)
						: base(info, context) {}

		private static string GenerateMessage(object command)
		{
			// Reference loops are skipped and every serialization error is marked handled, so
			// building the message does not throw on awkward objects.
			var settings
				= new JsonSerializerSettings
					{ ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
						Error = (s,e) => e.ErrorContext.Handled = true };

			settings.Converters.Add(new IgnoreBinaryJsonConverter());
			return JsonConvert.SerializeObject(command, Formatting.Indented, settings);
		}
	}
}
