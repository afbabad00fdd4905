using System;

namespace Contracts.InspectionModels.Enums
{
    ///<summary>
    /// Type of answer - Default, Badges, Dropdown
    ///</summary>
    public enum AnswerType
    {
        /// <summary>
        /// An unset answer type is treated as Default (0).
        /// </summary>
        Default = 0,
        Badges = 1,
        Dropdown = 2,
        FreeText = 3
    }
}
