using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.Validation
{
    public interface IValidationDispatcher
    {
        IEnumerable<IValidationResult> Validate(object argument);
        Task<IEnumerable<IValidationResult>> ValidateAsync(object argument);
    }

    public interface IValidator<in T>
    {
        IEnumerable<IValidationResult> Validate(T argument);
    }

    public interface IValidatorAsync<in T>
    {
        Task<IEnumerable<IValidationResult>> ValidateAsync(T argument);
    }
}
