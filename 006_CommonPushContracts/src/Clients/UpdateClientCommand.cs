/*
 * Carries the name, path, connection string and testing flag to apply to a client, the same fields
 * ClientModel holds.
 */
using System.ComponentModel.DataAnnotations;
using Common.Data;

namespace Common.Push.Contracts.Clients
{
    public class UpdateClientCommand : IdentityModel<string>
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public string ConnectionString { get; set; }

        public bool Testing { get; set; }
    }
}
