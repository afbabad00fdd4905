/*
 * Keeps the accounts for a service as a single JSON array of Xamarin.Auth accounts under the
 * service id key in Xamarin.Essentials SecureStorage. Every change reads the whole list, edits it
 * by matching Username and writes the whole list back. A missing or unreadable value reads as an
 * empty list, so the next save overwrites it. MigrateAllAccountsAsync copies accounts in from
 * another source once, guarded by a marker key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Auth;
using Xamarin.Essentials;

namespace Common.Xamarin.Forms.Authentication
{
    public static class SecureStorageAccountStore
    {
        public static async Task SaveAsync(Account account, string serviceId)
        {
            var accounts = await FindAccountsForServiceAsync(serviceId).ConfigureAwait(false);

            // A saved account replaces any account with the same username and is appended at the
            // end of the list.
            var oldAccount = accounts.FirstOrDefault(a => a.Username == account.Username);
            if (oldAccount != null)
                accounts.Remove(oldAccount);

            accounts.Add(account);

            var ssJson = JsonConvert.SerializeObject(accounts);
            await SecureStorage.SetAsync(serviceId, ssJson).ConfigureAwait(false);
        }

        public static async Task DeleteAsync(Account account, string serviceId)
        {
            var accounts = await FindAccountsForServiceAsync(serviceId).ConfigureAwait(false);

            var existing = accounts.FirstOrDefault(a => a.Username == account.Username);
            if (existing != null)
                accounts.Remove(existing);

            var ssJson = JsonConvert.SerializeObject(accounts);
            await SecureStorage.SetAsync(serviceId, ssJson).ConfigureAwait(false);
        }

        public static List<Account> FindAccountsForService(string serviceId)
        {
            // Blocks the caller through AsyncHelper until the asynchronous lookup finishes.
            return Common.Threading.Tasks.AsyncHelper.RunSynchronously(() => FindAccountsForServiceAsync(serviceId));
        }

        public static async Task<List<Account>> FindAccountsForServiceAsync(string serviceId)
        {
            var ssJson = await SecureStorage.GetAsync(serviceId).ConfigureAwait(false);

            if(ssJson != null)
            {
                //try-catch needed as value from SecureStorage not valid on iOS each time soft lock down from device
                try
                {
                    return JsonConvert.DeserializeObject<List<Account>>(ssJson);
                }  
                catch
                {

                }
            }
            return new List<Account>();
        }

        public static async Task MigrateAllAccountsAsync(string serviceId, IEnumerable<Account> accountStoreAccounts)
        {
            // The marker is written before merging, so a failure during the merge is not retried
            // on a later call.
            if (await SecureStorage.GetAsync("XamarinAuthAccountStoreMigrated").ConfigureAwait(false) == "1")
                return;

            await SecureStorage.SetAsync("XamarinAuthAccountStoreMigrated", "1").ConfigureAwait(false);
            var accounts = await FindAccountsForServiceAsync(serviceId).ConfigureAwait(false);

            foreach (Account account in accountStoreAccounts)
            {
                // Accounts already in secure storage win: an incoming account is added only if no
                // stored account has its username.
                if (!accounts.Any(a => a.Username == account.Username))
                    accounts.Add(account);
            }

            var ssJson = JsonConvert.SerializeObject(accounts);
            await SecureStorage.SetAsync(serviceId, ssJson).ConfigureAwait(false);
        }
    }
}
