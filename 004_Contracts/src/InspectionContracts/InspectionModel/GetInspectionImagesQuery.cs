/*
 * Query pairing what IdentityModel<string> provides with an optional LastUpdatedSince timestamp,
 * which is null by default.
 */
using Common.Data;
using Common.Queries;
using System;

namespace Contracts.InspectionContracts.InspectionModel
{
    public class GetInspectionImagesQuery : IdentityModel<string>
    {
        public DateTimeOffset? LastUpdatedSince { get; set; }
    }
}
