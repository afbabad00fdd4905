/*
 * Inspection badge colours: None 0 without a label, then labelled Green 1, Amber 2 and Red 3.
 */
using System.ComponentModel.DataAnnotations;

namespace Contracts.InspectionModels.Enums
{
    ///<summary>
    /// All count flags
    ///</summary>
    public enum BadgeType
    {
        None = 0,
        [Display(Name = "Green")]Green = 1,
        [Display(Name = "Amber")] Amber = 2,
        [Display(Name = "Red")]  Red = 3
    }
}
