/*
 * Classifies an exception as a connectivity problem by running it through the shared exception
 * handler on a throwaway model. It counts as one when ErrorCount stays null or zero.
 */
using Common.Contracts.Commands;
using System;

namespace Common.Handlers.Commands
{
    public static class RestServicesExceptionExtensions
    {
        public static bool IsConnectivityProblem(this Exception ex)
        {
            var model = new RestCommandModel();

            RestCommandModelHandler.ExceptionHandler.HandleException(model, ex);

            return model.ErrorCount == null || model.ErrorCount == 0;
        }
    }
}
