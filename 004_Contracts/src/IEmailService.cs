/*
 * Email sending abstraction with one asynchronous send that takes a SendEmailCommand.
 */
using System.Threading.Tasks;
using Contracts.Notification;
namespace Contracts
{
    public interface IEmailService
    {
        Task SendEmail(SendEmailCommand command);
    }
}
