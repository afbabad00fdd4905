/*
 * Who attends a breakdown: OEM 0, a third-party workshop 10 or an own mechanic 20, with Display
 * labels.
 */
using System.ComponentModel.DataAnnotations;

namespace Contracts.BreakdownRequest
{
    public enum WhoShouldAttendStatus
    {
        OEM = 0,
        [Display(Name="Third Party Workshop")]
        ThirdPartyWorkshop = 10,
        [Display(Name="Own Mechanic")]
        OwnMechanic = 20
    }
}
