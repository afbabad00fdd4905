/*
 * Load and scene conditions at a breakdown, valued in steps of ten from NoLoad 0 to
 * PerishableLoadFoodConcrete 60, each with a Display label.
 */
using System.ComponentModel.DataAnnotations;

namespace Contracts.BreakdownRequest
{
    public enum LoadStatus
    {
        [Display(Name = "No Load")]
        NoLoad = 0,
        [Display(Name = "Unsafe Location")]
        UnsafeLocation = 10,
        [Display(Name = "Obstructing Road")]
        ObstructingRoad = 20,
        [Display(Name = "General Cargo")]
        GeneralCargo = 30,
        [Display(Name = "Livestock")]
        Livestock = 40,
        [Display(Name = "Hazardous Load (Fuel)")]
        HazardousLoadFuel = 50,
        [Display(Name = "Perishable Load (Food/Concrete)")]
        PerishableLoadFoodConcrete = 60
    }
}
