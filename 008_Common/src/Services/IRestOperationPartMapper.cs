using Common.Contracts.Connectivity;
using System.Threading.Tasks;

namespace Common.Services
{
    /// <summary>
    /// Defines a rest operation
    /// </summary>
    public interface IRestOperationPartMapper
    {
        /// <summary>
        /// Returns the <see cref="RestOperationPart" /> for a given object
        /// </summary>
        /// <param name="item">The object you wish to retrieve the operation part for</param>
        RestOperationPart GetOperationPart(object item);
        /// <summary>
        /// Returns the <see cref="RestOperationPart" /> for a given object asynchronously
        /// </summary>
        /// <param name="item">The object you wish to retrieve the operation part for</param>
        Task<RestOperationPart> GetOperationPartAsync(object item);
    }
}
