/*
 * Request to store a push channel and registration id for a user in a given role.
 */
namespace Contracts.Notification
{
    public class UpdatePushPNSCommand
    {

     public string Role { get; set; }
     public string UserId { get; set; }
     public string Pns  { get; set; }
     public string RegistrationId  { get; set; }
    }
}
