/*
 * Command carrying the name, entity type and time frame for a new checklist.
 */
using Common.Data;
namespace Contracts.Admin.Checklist
{
    public class CreateChecklistCommand:IdentityModel<string>
    {
        public string Name { get; set; }
        public Task.EntityType EntityType { get; set; }
        public double TimeFrame{ get; set;}
    }
}
