using System;
using Common.Handlers.Commands;
using Microsoft.Extensions.DependencyInjection;

namespace Common.Commands
{
    /// <summary>
    /// Hands out the REST command handler for every command handler type asked for, and passes
    /// any other type on to the service provider.
    /// </summary>
    public class RestCommandHandlerResolver : IServiceProvider
    {
        private readonly IServiceProvider _serviceProvider;

        public RestCommandHandlerResolver(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public object GetService(Type type)
        {
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(ICommandHandlerAsync<,>) || type.GetGenericTypeDefinition() == typeof(ICommandHandler<,>)))
            {
                // A command without a typed answer takes the handler answering with CommandResponse.
                var arguments = type.GenericTypeArguments;
                var handlerType = arguments[1] == typeof(ICommandResponse) || arguments[1] == typeof(CommandResponse)
                    ? typeof(RestCommandHandler<>).MakeGenericType(arguments[0])
                    : typeof(RestCommandHandler<,>).MakeGenericType(arguments);
                return ActivatorUtilities.CreateInstance(_serviceProvider, handlerType);
            }

            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(ICommandHandlerAsync<>) || type.GetGenericTypeDefinition() == typeof(ICommandHandler<>)))
                return null;

            return _serviceProvider.GetService(type);
        }
    }
}
