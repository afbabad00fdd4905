using System;
using System.Collections.Generic;
using Common.Validation;

namespace Common.Commands
{
    public interface ICommandResponse : IEnumerable<IValidationResult>
    {
        bool Success { get; }
        IEnumerable<IValidationResult> Validation { get; }
        IEnumerable<Exception> Exceptions { get; }
    }

    public interface ICommandResponse<out TResponse> : ICommandResponse
    {
        TResponse Response { get; }
    }

    public interface ICommandResponseWithCustom
    {
        object Response { get; }
    }
}
