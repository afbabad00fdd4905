/*
 * Report row listing a company's owner and driver, with identity number, contact number and the
 * time they were added.
 */
namespace Contracts.Reporting
{
    using System;

    /// <summary>
    /// The owner report.
    /// </summary>
    public class OwnerReport
    {
        public string CompanyName { get; set; }

        public string Owner { get; set; }

        public string Driver { get; set; }

        public string IDNumber { get; set; }

        public string ContactNumber { get; set; }

        public DateTimeOffset DateAdded { get; set; }
    }
}
