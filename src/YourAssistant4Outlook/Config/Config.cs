/*
 * Defines the units a repeat can be counted in and the kinds of mapping.
 */
using Microsoft.Office.Interop.Outlook;

namespace YourAssistant4Outlook.Config
{
    public enum RepeatableUnit
    {
        /// <summary>
        /// default(RepeatableUnit) is unitHours, since that member is 0, so unitUnknown (-1) must
        /// be set explicitly.
        /// </summary>
        unitUnknown = -1,
        unitHours = 0,
        unitDays = 1,
        unitWeeks = 2,
        unitMonths = 3
    }

    public enum MappingType
    {
        None = 0,
        Automatic = 1,
        Manual = 2
    }
}
