using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using DataAnnotations = System.ComponentModel.DataAnnotations;

namespace Common.Validation
{
    /// <summary>
    /// Validate checks the DataAnnotations of the argument and runs every registered IValidator;
    /// ValidateAsync runs every registered IValidatorAsync.
    /// </summary>
    public class DependencyResolverValidationDispatcher : IValidationDispatcher
    {
        private readonly IServiceProvider _serviceProvider;

        public DependencyResolverValidationDispatcher(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public IEnumerable<IValidationResult> Validate(object argument)
        {
            var results = new List<IValidationResult>();
            if (argument == null) return results;

            var annotations = new List<DataAnnotations.ValidationResult>();
            DataAnnotations.Validator.TryValidateObject(argument, new DataAnnotations.ValidationContext(argument), annotations, true);
            foreach (var annotation in annotations)
            {
                var members = annotation.MemberNames.DefaultIfEmpty(null);
                results.AddRange(members.Select(member => new ValidationResult(member, annotation.ErrorMessage)));
            }

            foreach (var validator in _serviceProvider.GetServices(typeof(IValidator<>).MakeGenericType(argument.GetType())))
            {
                var validation = validator.GetType().GetRuntimeMethod("Validate", new[] { argument.GetType() }).Invoke(validator, new[] { argument });
                results.AddRange((IEnumerable<IValidationResult>)validation ?? Enumerable.Empty<IValidationResult>());
            }

            return results;
        }

        public async Task<IEnumerable<IValidationResult>> ValidateAsync(object argument)
        {
            var results = new List<IValidationResult>();
            if (argument == null) return results;

            foreach (var validator in _serviceProvider.GetServices(typeof(IValidatorAsync<>).MakeGenericType(argument.GetType())))
            {
                var task = (Task<IEnumerable<IValidationResult>>)validator.GetType().GetRuntimeMethod("ValidateAsync", new[] { argument.GetType() }).Invoke(validator, new[] { argument });
                results.AddRange(await task.ConfigureAwait(false) ?? Enumerable.Empty<IValidationResult>());
            }

            return results;
        }
    }
}
