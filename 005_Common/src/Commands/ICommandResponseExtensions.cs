/*
 * Extension methods that build, merge and inspect command responses. The WithCustom overloads wrap
 * a payload in a CommandResponse<T>, carrying over the validation and exception collections.
 * FromCommandResponse merges another response into an existing one. HasExceptions, GetException,
 * IsInvalid and EnsureSuccess read those collections to report or rethrow failures.
 */
using System;
using System.Linq;
using Common.Runtime.ExceptionServices;
using Common.Validation;

namespace Common.Commands
{
    public static class ICommandResponseExtensions
    {
        public static ICommandResponse<TResponse> WithCustom<TResponse>(this ICommandResponse response,
            TResponse item)
        {
            // Success is assigned after construction because the constructor call passes only the
            // item, validation and exceptions.
            return new CommandResponse<TResponse>(item, response.Validation, response.Exceptions) {Success = response.Success};
        }

        public static ICommandResponse WithCustom(this ICommandResponse response, object item, Type actualType)
        {
            // With no item there is nothing to infer a type from, so the original response is
            // returned as is.
            if (item == null) return response;

            // actualType lets the caller choose the generic argument, such as an interface the
            // item implements. Otherwise the item's runtime type is used.
            var itemType = actualType ?? item.GetType();
            var commandResponseType = typeof(CommandResponse<>).MakeGenericType(itemType);
            return (ICommandResponse) Activator.CreateInstance(commandResponseType, item, response.Validation, response.Exceptions);
        }

        public static ICommandResponse WithCustom(this ICommandResponse response, object item)
        {
            return WithCustom(response, item, null);
        }

        public static ICommandResponse FromCommandResponse(this CommandResponse response, ICommandResponse otherResponse)
        {
            // Exceptions and validation entries are appended, while Success is overwritten with
            // the other response's value.
            response.AddExceptions(otherResponse.Exceptions.ToArray());
            response.AddValidation(otherResponse.Validation.ToArray());
            response.Success = otherResponse.Success;

            // When the other response carries a payload, the result is a new typed response
            // wrapping the merged collections.
            if (otherResponse is ICommandResponseWithCustom customResponse)
            {
                return response.WithCustom(customResponse.Response);
            }

            return response;
        }

        public static bool HasExceptions(this ICommandResponse response)
        {
            return response.Exceptions.Any();
        }

        /// <summary>
        /// No exceptions gives null, one gives that exception itself, and several are wrapped
        /// together in an AggregateException.
        /// </summary>
        public static Exception GetException(this ICommandResponse response)
        {
            if (response.Exceptions.Any())
            {
                if (response.Exceptions.Count() == 1)
                {
                    return response.Exceptions.First();
                }
                return new AggregateException(response.Exceptions);
            }

            return null;
        }

        public static bool IsInvalid(this ICommandResponse response, bool includeWarnings = false)
        {
            // Entries marked WarningOnly count only when includeWarnings is true. A response
            // holding only warnings is therefore valid by default.
            return includeWarnings ? response.Validation.Any() : response.Validation.Any(x => !x.WarningOnly);
        }

        public static void EnsureSuccess(this ICommandResponse response)
        {
            Exception exception = response.GetException();
            // Nothing happens when there are no exceptions.
            exception?.Throw();
        }

        public static TResult AsResponse<TResult>(this ICommandResponse<TResult> commandResult)
        {
            return commandResult.Response;
        }
    }
}
