/*
 * Maps to the ThirdPartyAPIAnalytics table a record of an outside API request: its name and
 * request URL, a reference and type, a Success flag, a Web flag and the creation time.
 */
using Common.Data;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contracts.HereAPI
{
    [Table("ThirdPartyAPIAnalytics")]
    public class ThirdPartyAPIAnalytic : IdentityModel<string>
    {
        public string Reference { get; set; }

        public string ApiName { get; set; }

        public string APiRquestUrl { get; set; }

        public string Type { get; set; }

        public bool Success { get; set; }

        public bool Web { get; set; }

        public DateTimeOffset CreatedOn { get; set; }
    }
}
