using RestSharp.Portable;
using System.Threading.Tasks;

namespace Common.Services
{
    /// <summary>
    /// An interface that defines a mapper to map the most appropriate authenticator for an object.
    /// </summary>
    public interface IRestAuthenticatorMapper
    {
        /// <summary>
        /// Fetches the <see cref="IAuthenticator"/> for the object
        /// </summary>
        /// <param name="obj">The object to inspect</param>
        Task<IAuthenticator> GetAuthenticatorAsync(object obj);
    }
}
