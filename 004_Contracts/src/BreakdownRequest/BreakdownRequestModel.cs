/*
 * Describes one breakdown request: who raised it (driver, company, controller), where it happened
 * (address, latitude, longitude), which vehicle and optional trailer are affected, and its status,
 * warranty, attendee and load choices. Coordinates, year and mileage are all strings, so any
 * numeric check or arithmetic needs parsing first. BreakdownRequestViewModel and
 * CreateBreakdownFromRequestCommand both derive from this class and add initiator fields on top.
 */
using Common.Data;
using Contracts.Users;
using System;

namespace Contracts.BreakdownRequest
{
    public class BreakdownRequestModel : IdentityModel<string>, ILastModifiedOn
    {
        /// <summary>
        /// Starts as a fixed literal on every new instance, so a request that never sets it keeps
        /// that value rather than null.
        /// </summary>
        public string OriginatorReference { get; set; } = "DRARINOR System";
        public string BreakdownRequestReference { get; set; }
        public BreakdownRequestStatus BreakdownRequestStatus { get; set; }
        public string Driver { get; set; }
        public string Name { get; set; }
        public string Cell { get; set; }
        public string FreeTextCompanyName { get; set; }
        public string CompanyName { get; set; }
        public string CompanyAddress { get; set; }
        public string DriverId { get; set; }
        public string BreakdownAddress { get; set; }
        public string Duration { get; set; }
        public string VehicleId { get; set; }
        public string Reg { get; set; }
        public string VIN { get; set; }
        public string Fleet { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string Year { get; set; }
        public string Mileage { get; set; }
        /// <summary>
        /// Marks whether a trailer is involved; the Trailer* strings below are independent
        /// properties, so this class does not clear them when the flag is false.
        /// </summary>
        public bool Trailer { get; set; }
        public string TrailerReg { get; set; }
        public string TrailerVin { get; set; }
        public string TrailerFleetNumber { get; set; }
        public string TrailerVehicle { get; set; }
        public string TrailerMake { get; set; }
        public string TrailerModel { get; set; }
        public string TrailerYear { get; set; }
        public WarrantyStatus Warranty { get; set; }
        public WhoShouldAttendStatus WhoShouldAttend { get; set; }
        public bool VehicleLoaded { get; set; }
        public LoadStatus Load { get; set; }
        public string ControllerName { get; set; }
        public string ControllerContactNo { get; set; }
        public string OtherBreakdownInfo { get; set; }
        public string OrderNumber { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public string TicketReference { get; set; }
        public int Counter { get; set; }
        public bool NewUpdate { get; set; }
        public string Description { get; set; }
        public UserModel UserModel { get; set; }
        /// <summary>
        /// CreatedDateTime and CreatedOn are separate properties; setting one leaves the other at
        /// default(DateTimeOffset) unless it is set as well.
        /// </summary>
        public DateTimeOffset CreatedDateTime { get; set; }
        public DateTimeOffset? LastModifiedOn { get; set; }
        public bool Deleted { get; set; }
        public DateTimeOffset? DeletedOn { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
    }
}
