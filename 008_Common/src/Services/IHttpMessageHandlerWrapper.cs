using System.Net.Http;
using System.Threading.Tasks;

namespace Common.Services
{
    /// <summary>
    /// An interface that defines the contract for the management of a complete resolution of all <see cref="IHttpMessageHandlerWrapper"/> services
    /// </summary>
    public interface IHttpMessageHandlerWrapperFactory
    {
        /// <summary>
        /// Resolves all <see cref="IHttpMessageHandlerWrapper"/> services and returns them as an array
        /// </summary>
        /// <param name="obj">The query object</param>
        /// <returns> A task with the results</returns>
        Task<IHttpMessageHandlerWrapper[]> GetWrappersAsync(object obj);
    }

    /// <summary>
    /// An interface that defines of how to modify a <see cref="HttpMessageHandler"/>.
    /// This interface is to be used in each concrete implementation and resolved as IEnumerable&lt;<see cref="IHttpMessageHandlerWrapper"/>&gt;
    /// </summary>
    public interface IHttpMessageHandlerWrapper
    {
        /// <summary>
        /// Represents a method that allows the modification of an <see cref="HttpMessageHandler"/>
        /// </summary>
        /// <param name="handler">The original <see cref="HttpMessageHandler"/> class</param>
        HttpMessageHandler WrapHttpMessageHandler(HttpMessageHandler handler);
    }
}
