/*
 * Ties note text to a Panic and a UserModel; unlike PleaseCallNote it carries no deletion or
 * modification fields.
 */
using System;
using Common.Data;
using Contracts.Panics;
using Contracts.Users;

namespace Contracts.PanicNotes
{
    public class PanicNote : IdentityModel<string>
    {
        public Panic Panic { get; set; }
        public string Note { get; set; }
        public UserModel UserModel { get; set; }
        public DateTimeOffset CreateDateTime { get; set; }
    }
}
