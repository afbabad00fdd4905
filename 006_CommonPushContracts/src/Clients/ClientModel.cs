/*
 * Holds a client's name, path, connection string and testing flag on top of IdentityModel<string>.
 */
using Common.Data;

namespace Common.Push.Contracts.Clients
{
    public class ClientModel : IdentityModel<string>
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public string ConnectionString { get; set; }

        public bool Testing { get; set; }
    }
}
