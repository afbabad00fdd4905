/*
 * Keeps the secure account store in step with sign-in. A SignInEvent replaces every account stored
 * under the configured ServiceId with the signed-in one, then raises AccountStoredEvent. When the
 * username differs from the first account stored before, it also raises AccountChangedEvent. On
 * ApplicationOpenedEvent it loads the first stored account and raises a SignInEvent for it with
 * _raisingSignIn set, so this instance's SignInEvent handling does not rewrite storage for it.
 * RefreshTokenCommandHandler also calls the SignInEvent method directly on a new instance.
 */
using Common.Contracts.Accounts;
using Common.Events;
using Microsoft.Extensions.Configuration;
using System.Linq;
using System.Threading.Tasks;
using Common.Contracts.UI.Events;
using Common.Xamarin.Forms.Authentication.Contracts.SignIn;

namespace Common.Xamarin.Forms.Authentication.Handlers.SignIn
{
    public class AccountStoreTokenHandler : IEventHandlerAsync<ApplicationOpenedEvent>
    {
        private readonly IConfiguration _configuration;
        private readonly IEventDispatcher _eventDispatcher;

        public AccountStoreTokenHandler(IConfiguration configuration, IEventDispatcher eventDispatcher)
        {
            _configuration = configuration;
            _eventDispatcher = eventDispatcher;
        }

        /// <summary>
        /// Instance flag, set only while the SignInEvent raised from ApplicationOpenedEvent is
        /// dispatched, and cleared in finally even if a handler throws.
        /// </summary>
        private volatile bool _raisingSignIn = false;

        public async Task HandleAsync(SignInEvent raisedEvent)
        {
            var serviceId = _configuration.GetValue<string>("ServiceId", string.Empty);
            var accounts = await SecureStorageAccountStore.FindAccountsForServiceAsync(serviceId).ConfigureAwait(false);
            // Read before the deletions below so the previous account is still known for the
            // change check.
            var currentAccount = accounts.FirstOrDefault();

            // An account re-raised from storage is kept as it is stored.
            if (!_raisingSignIn)
            {
                foreach(var acc in accounts)
                {
                    await SecureStorageAccountStore.DeleteAsync(acc, serviceId).ConfigureAwait(false);
                }

                await SecureStorageAccountStore.SaveAsync(raisedEvent.Account.ToAccount(), serviceId).ConfigureAwait(false);
            }

            await _eventDispatcher.RaiseEventAsync(new Contracts.Account.AccountStoredEvent() { Account = raisedEvent.Account }).ConfigureAwait(false);

            // When nothing was stored, currentAccount is null and the comparison sees a null
            // username. OldAccount then becomes null because ToAccountModel returns null for null.
            if(currentAccount?.Username != raisedEvent.Account.Username)
            {
                await _eventDispatcher.RaiseEventAsync(new Contracts.Account.AccountChangedEvent()
                {
                    NewAccount = raisedEvent.Account,
                    OldAccount = currentAccount.ToAccountModel()
                });
            }
        }

        public async Task HandleAsync(ApplicationOpenedEvent raisedEvent)
        {
            var serviceId = _configuration.GetValue<string>("ServiceId", string.Empty);
            var accounts = await SecureStorageAccountStore.FindAccountsForServiceAsync(serviceId).ConfigureAwait(false);
            var account = accounts.FirstOrDefault();

            if (account != null)
            {
                try
                {
                    _raisingSignIn = true;
                    await _eventDispatcher.RaiseEventAsync(new SignInEvent() { Account = account.ToAccountModel() });
                }
                finally
                {
                    _raisingSignIn = false;
                }
            }
        }        
    }
}
