/*
 * Defines repeat periods and scheduled job plans, and keeps the plans under the JobsPlan
 * configuration key in the Windows registry. A PeriodRange pairs a count with a RepeatableUnit.
 * RepeatableUnitText converts units to and from two text forms: localized resource strings for
 * display, and enum member names for storage. JobPlan holds one plan's schedule and archiving
 * options, and it tracks a DbEntityStatus that Save and Load set to esSaved and that SetModified
 * and SetDeleted change in between. JobPlans is a list of plans that loads one plan per registry
 * subkey, saves each plan in turn and hands out new ids.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace YourAssistant4Outlook.Config
{
    public static class RepeatableUnitText
    {
        /// <summary>
        /// Returns the localized display name of a unit through ResourceString. unitUnknown gives
        /// an empty string, and any value outside the four known units gives "?". Unit does the
        /// reverse lookup with the same resource keys, so the two must stay in step.
        /// </summary>
        public static string UnitText(RepeatableUnit unit)
        {
            string retVal = "";

            if (unit == RepeatableUnit.unitUnknown)
                retVal = "";
            else if (unit == RepeatableUnit.unitHours)
                retVal = ResourceString.Get("TEXT_77");
            else if (unit == RepeatableUnit.unitDays)
                retVal = ResourceString.Get("TEXT_78");
            else if (unit == RepeatableUnit.unitWeeks)
                retVal = ResourceString.Get("TEXT_79");
            else if (unit == RepeatableUnit.unitMonths)
                retVal = ResourceString.Get("TEXT_80");
            else
                retVal = "?";

            return (retVal);
        }

        /// <summary>
        /// Compares the text exactly, case included, against the current resource strings that
        /// UnitText returns. Text that matches none of them, the empty string included, yields
        /// unitUnknown.
        /// </summary>
        public static RepeatableUnit Unit(string unit)
        {
            RepeatableUnit retVal = RepeatableUnit.unitUnknown;

            if (unit == ResourceString.Get("TEXT_77"))
                retVal = RepeatableUnit.unitHours;
            else if (unit == ResourceString.Get("TEXT_78"))
                retVal = RepeatableUnit.unitDays;
            else if (unit == ResourceString.Get("TEXT_79"))
                retVal = RepeatableUnit.unitWeeks;
            else if (unit == ResourceString.Get("TEXT_80"))
                retVal = RepeatableUnit.unitMonths;

            return (retVal);
        }

        /// <summary>
        /// Parses enum member names exactly as RepeatableUnit.ToString writes them, which is the
        /// form ToUniString stores. For example "unitWeeks" gives unitWeeks, while "Weeks" or a
        /// localized name gives unitUnknown.
        /// </summary>
        public static RepeatableUnit ToEnum(string unit)
        {
            RepeatableUnit retVal = RepeatableUnit.unitUnknown;

            if (unit == "unitHours")
                retVal = RepeatableUnit.unitHours;
            else if (unit == "unitDays")
                retVal = RepeatableUnit.unitDays;
            else if (unit == "unitWeeks")
                retVal = RepeatableUnit.unitWeeks;
            else if (unit == "unitMonths")
                retVal = RepeatableUnit.unitMonths;
            else
                retVal = RepeatableUnit.unitUnknown;

            return (retVal);
        }
    }

    /// <summary>
    /// A count of repeatable units, such as 3 days, used both as a plan's repeat interval and as
    /// archiving age thresholds. A zero count or unitUnknown acts as an empty period.
    /// </summary>
    public class PeriodRange
    {
        private uint m_value = 0;
        private RepeatableUnit m_unit = RepeatableUnit.unitUnknown;

        public uint Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        public RepeatableUnit Unit
        {
            get { return (m_unit); }
            set { m_unit = value; }
        }

        /// <summary>
        /// Approximate length in hours, with a month counted as 30 days: 2 weeks gives 2*24*7 = 336
        /// and 1 month gives 720. unitUnknown gives 0, which AddPeriodToDateTime and
        /// SubtractFromDateTime treat as no period at all.
        /// </summary>
        public UInt64 Hours
        {
            get
            {
                UInt64 retVal = 0;

                switch (m_unit)
                {
                    case RepeatableUnit.unitHours:
                        retVal = m_value;
                        break;
                    case RepeatableUnit.unitDays:
                        retVal = m_value * 24;
                        break;
                    case RepeatableUnit.unitWeeks:
                        retVal = m_value * 24 * 7;
                        break;
                    case RepeatableUnit.unitMonths:
                        retVal = m_value * 24 * 30;
                        break;

                    default:
                        retVal = 0;
                        break;
                }

                return (retVal);
            }
        }

        public PeriodRange()
        {
            m_value = 0;
            m_unit = RepeatableUnit.unitUnknown;
        }

        public PeriodRange(uint value, RepeatableUnit unit)
        {
            m_value = value;
            m_unit = unit;
        }

        /// <summary>
        /// Parses the localized display form written by ToString: the text before the first space
        /// is the number and everything after it is the unit. No space, or a space at index 0,
        /// leaves 0 and unitUnknown. An unrecognized unit sets the value to 0 before the number is
        /// parsed. A known unit with a non-numeric number part makes Convert.ToUInt32 throw.
        /// </summary>
        public PeriodRange(string value)
        {
            if (value.IndexOf(' ') > 0)
            {
                string valueText = "";

                valueText = value.Substring(0, value.IndexOf(' '));

                string units = value.Substring(value.IndexOf(' ') + 1);

                m_unit = RepeatableUnitText.Unit(units);

                if (m_unit == RepeatableUnit.unitUnknown)
                {
                    m_value = 0;

                    return;
                }

                m_value = Convert.ToUInt32(valueText);
            }
            else
            {
                m_value = 0;
                m_unit = RepeatableUnit.unitUnknown;
            }
        }

        /// <summary>
        /// Parses the same way as the one-argument constructor, but isUniString selects the unit
        /// format. true expects enum names as written by ToUniString (e.g. "12 unitWeeks" gives 12
        /// weeks); false expects localized text. Load always passes true, so a stored "null"
        /// marker, which has no space, yields a period of 0 with unitUnknown rather than a null
        /// reference.
        /// </summary>
        public PeriodRange(bool isUniString, string value)
        {
            if (value.IndexOf(' ') > 0)
            {
                string valueText = "";

                valueText = value.Substring(0, value.IndexOf(' '));

                string units = value.Substring(value.IndexOf(' ') + 1);

                if (!isUniString)
                    m_unit = RepeatableUnitText.Unit(units);
                else
                    m_unit = RepeatableUnitText.ToEnum(units);

                if (m_unit == RepeatableUnit.unitUnknown)
                {
                    m_value = 0;

                    return;
                }

                m_value = Convert.ToUInt32(valueText);
            }
            else
            {
                m_value = 0;
                m_unit = RepeatableUnit.unitUnknown;
            }
        }

        /// <summary>
        /// Display form with the localized unit name; it is the input format of
        /// PeriodRange(string), not of the registry loader.
        /// </summary>
        public override string ToString()
        {
            return (m_value.ToString() + " " + (RepeatableUnitText.UnitText(m_unit)));
        }

        /// <summary>
        /// Culture-independent storage form, e.g. "3 unitDays", read back by PeriodRange(true, ...)
        /// through RepeatableUnitText.ToEnum.
        /// </summary>
        public string ToUniString()
        {
            return (m_value.ToString() + " " + m_unit.ToString());
        }

        /// <summary>
        /// Returns the input unchanged when Hours is 0, which covers a zero count and unitUnknown;
        /// otherwise moves the time forward by one period.
        /// </summary>
        public DateTime AddPeriodToDateTime(DateTime sourceDataTime)
        {
            if (Hours == 0)
                return (sourceDataTime);  //default


            return (AddPeriodToDateTime(1, sourceDataTime));
        }

        /// <summary>
        /// Moves the time back one period; for example, 2 weeks subtracts 14 days. A zero or
        /// unknown period returns the input unchanged.
        /// </summary>
        public DateTime SubtractFromDateTime(DateTime sourceDataTime)
        {
            if (Hours == 0)
                return (sourceDataTime);  //default

            return (AddPeriodToDateTime(-1, sourceDataTime));
        }

        /// <summary>
        /// multiplicator is +1 or -1 from the public wrappers. Hours, days and weeks are added as
        /// doubles, with a week counted as 7 days. Months use AddMonths, so real calendar month
        /// lengths apply here, unlike the 30-day month in Hours. The DateTime.Now start value is
        /// returned only for a unit no branch matches, and the wrappers' Hours check stops such
        /// periods before they reach this method.
        /// </summary>
        private DateTime AddPeriodToDateTime(int multiplicator, DateTime sourceDataTime)
        {
            DateTime retVal = DateTime.Now.ToLocalTime();

            if (m_unit == RepeatableUnit.unitHours)
                retVal = sourceDataTime.AddHours(multiplicator * Convert.ToDouble(m_value));

            if (m_unit == RepeatableUnit.unitDays)
                retVal = sourceDataTime.AddDays(multiplicator * Convert.ToDouble(m_value));

            if (m_unit == RepeatableUnit.unitWeeks)
                retVal = sourceDataTime.AddDays(multiplicator * 7 * Convert.ToDouble(m_value));

            if (m_unit == RepeatableUnit.unitMonths)
                retVal = sourceDataTime.AddMonths(multiplicator * (int)m_value);

            return (retVal);
        }
    }

    /// <summary>
    /// One scheduled job run, keyed by plan id, with optional repetition, archiving thresholds and
    /// excluded categories. SetNew sets the status to esNew, Save and Load set it to esSaved,
    /// SetModified moves esSaved to esModified, and SetDeleted marks the plan cancelled or deleted.
    /// </summary>
    public class JobPlan
    {
        // ID of task plan - primary key
        private UInt32 m_planId = 0;
        // ID of task job - foreign key
        private UInt32 m_jobId = 0;
        // The date and time when to execute the next plan
        private DateTime m_nextExecDate;
        // Flag if the plan execution is to repeat every "m_repeatPeriod"
        private bool m_repeatable;
        // How often to repeat the task
        private PeriodRange m_repeatPeriod;
        // Flag if the task plan is active
        private bool m_active;
        // Flag if the plan result should be sent through email
        private bool m_sendEmail;
        // Status of the object
        private Senders_Db.DbEntityStatus m_status = Senders_Db.DbEntityStatus.esUnknown;
        // Flag if the plan is executiong currently, "locked" mode is on
        private bool m_locked;
        /// <summary>
        /// Age thresholds for archiving messages and conversations. They are null after SetNew and
        /// are written to the registry as the text "null" when unset.
        /// </summary>
        private PeriodRange m_archiveMessagesOlderPeriod;
        private PeriodRange m_archiveConversationsOlderPeriod;

        private bool m_archiveUnreadMessages;
        private bool m_archiveTasks;
        private bool m_archiveTasksOnlyOverdue;
        /// <summary>
        /// Category names to exclude, stored in the registry as one string joined with the
        /// $SEPARATOR$ marker.
        /// </summary>
        private string[] m_excludedCategories;


        /// <summary>
        /// Only SetNew and Load assign the id, and Save uses it as the name of the registry subkey
        /// for this plan.
        /// </summary>
        public UInt32 Id
        {
            get { return (m_planId); }
        }

        public UInt32 JobId
        {
            get { return (m_jobId); }
            set { m_jobId = value; }
        }

        public DateTime PlannedTo
        {
            get { return (m_nextExecDate); }
            set { m_nextExecDate = value; }
        }

        public bool IsRepeatable
        {
            get { return (m_repeatable); }
        }

        public PeriodRange RepeatPeriod
        {
            get { return m_repeatPeriod; }
        }

        public bool IsActive
        {
            get { return m_active; }
            set { m_active = value; }
        }

        public bool SendEmail
        {
            get { return m_sendEmail; }
            set { m_sendEmail = value; }
        }

        public Senders_Db.DbEntityStatus Status
        {
            get { return m_status; }
        }

        public bool Locked
        {
            get { return m_locked; }
        }

        /// <summary>
        /// A plan is valid once it has a real status and is not cancelled or deleted. Save writes
        /// only valid plans, so a plan still at esUnknown, never passed through SetNew or Load,
        /// gets no subkey.
        /// </summary>
        public bool Valid
        {
            get
            {
                if (m_status != Senders_Db.DbEntityStatus.esUnknown &&
                    m_status != Senders_Db.DbEntityStatus.esCancelled &&
                    m_status != Senders_Db.DbEntityStatus.esDeleted)
                    return (true);

                return (false);
            }
        }

        public PeriodRange MessagesOlderPeriod
        {
            get { return m_archiveMessagesOlderPeriod; }
            set { m_archiveMessagesOlderPeriod = value; }
        }

        public PeriodRange ConversationsOlderPeriod
        {
            get { return m_archiveConversationsOlderPeriod; }
            set { m_archiveConversationsOlderPeriod = value; }
        }

        public bool ArchiveUnread
        {
            get { return m_archiveUnreadMessages; }
            set { m_archiveUnreadMessages = value; }
        }
        public bool ArchiveTasks
        {
            get { return m_archiveTasks; }
            set { m_archiveTasks = value; }
        }

        public bool ArchiveTasksOnlyOverdue
        {
            get { return m_archiveTasksOnlyOverdue; }
            set { m_archiveTasksOnlyOverdue = value; }
        }

        public string [] ExcludedCategories
        {
            get { return m_excludedCategories; }
            set { m_excludedCategories = value; }
        }

        //
        // MANAGEMENT
        //

        public void SetNew(UInt32 planId, UInt32 jobId, DateTime plannedTo, bool active = true)
        {
            // Resets every field for a fresh plan with the given id. Repetition, archiving
            // periods, excluded categories and the lock all start off or empty, and esNew marks
            // the plan as not yet stored.
            m_planId = planId;
            m_jobId = jobId;
            m_nextExecDate = plannedTo;
            m_repeatable = false;
            m_repeatPeriod = null;

            m_archiveMessagesOlderPeriod = null;
            m_archiveConversationsOlderPeriod = null;
            m_archiveUnreadMessages = false;

            m_active = active;
            m_sendEmail = false;
            m_status = Senders_Db.DbEntityStatus.esNew;

            m_locked = false;

            m_archiveTasks = false;
            m_archiveTasksOnlyOverdue = false;

            m_excludedCategories = null;
        }

        public void SetModified()
        {
            // Only a saved plan becomes esModified; a plan that is esNew, cancelled or deleted
            // keeps its status.
            if (m_status == Senders_Db.DbEntityStatus.esSaved)
                m_status = Senders_Db.DbEntityStatus.esModified;
        }

        public void SetDeleted()
        {
            // A plan that was never saved becomes esCancelled, and any other becomes esDeleted.
            // Both make Valid false, so the next Save removes the plan's registry subkey and
            // writes nothing back.
            if (m_status == Senders_Db.DbEntityStatus.esNew)
                m_status = Senders_Db.DbEntityStatus.esCancelled; // cancelled
            else
                m_status = Senders_Db.DbEntityStatus.esDeleted; // deleted
        }

        public void ResetRepeatable()
        {
            m_repeatable = false;
            m_repeatPeriod = null;
        }

        public void SetRepeatable(UInt32 repeatFrequency, RepeatableUnit unit)
        {
            // Turns repetition on with a new PeriodRange. ResetRepeatable turns it off and drops
            // the period, which Save then stores as "null".
            m_repeatable = true;
            m_repeatPeriod = new PeriodRange(repeatFrequency, unit);
        }

        public void Lock()
        {
            // Lock and Release only toggle the in-memory flag; Save does not write it and Load
            // does not read it.
            m_locked = true;
        }

        public void Release()
        {
            m_locked = false;
        }

        // MANAGE CONFIGURATION DATA

        public void Save()
        {
            // Rewrites the plan's subkey from scratch: any subkey named after the plan id is
            // deleted with its whole tree, then recreated and filled only if the plan is Valid. If
            // the configuration key does not open, nothing is written and the status stays
            // unchanged.
            Microsoft.Win32.RegistryKey registryKey = null;
            Microsoft.Win32.RegistryKey registrySubKey = null;

            RegConfig.OpenConfigKey(out registryKey, "JobsPlan", true);

            if (registryKey != null)
            {
                // The decimal plan id is the subkey name, so two plans with the same id overwrite
                // each other's stored values.
                string keyValue = m_planId.ToString();

                // Primary key, read only, delete the whole subtree
                if ((registrySubKey = registryKey.OpenSubKey(keyValue)) != null)
                {
                    registrySubKey.Close();
                    registryKey.DeleteSubKeyTree(keyValue);
                }

                // now create again, if not deleted
                if (Valid)
                {
                    // registryKey now refers to the plan subkey, so the Close below closes that
                    // handle; the configuration key is closed here.
                    registrySubKey = registryKey.CreateSubKey(keyValue);
                    registryKey.Close();
                    registryKey = registrySubKey;

                    registryKey.SetValue("PlanId", m_planId, Microsoft.Win32.RegistryValueKind.DWord);
                    registryKey.SetValue("JobId", m_jobId, Microsoft.Win32.RegistryValueKind.DWord);

                    // The date is stored as its raw Ticks in a QWord, so its DateTimeKind is not
                    // kept and Load rebuilds it with an unspecified kind.
                    registryKey.SetValue("PlannedTo", m_nextExecDate.Ticks, Microsoft.Win32.RegistryValueKind.QWord);
                    // Booleans are stored as bool.TrueString or bool.FalseString text, which
                    // Convert.ToBoolean parses back in Load.
                    registryKey.SetValue("Repeatable", (m_repeatable == true ? bool.TrueString : bool.FalseString), Microsoft.Win32.RegistryValueKind.String);
                    registryKey.SetValue("Active", (m_active == true ? bool.TrueString : bool.FalseString), Microsoft.Win32.RegistryValueKind.String);
                    registryKey.SetValue("SendEmail", (m_sendEmail == true ? bool.TrueString : bool.FalseString), Microsoft.Win32.RegistryValueKind.String);

                    // Periods use the culture-independent ToUniString form. An unset period is
                    // written as the literal "null", which Load does not turn back into null.
                    registryKey.SetValue("RepeatPeriod", (m_repeatPeriod != null ? m_repeatPeriod.ToUniString() : "null"), Microsoft.Win32.RegistryValueKind.String);

                    registryKey.SetValue("ArchiveMessagesPeriod", (m_archiveMessagesOlderPeriod != null ? m_archiveMessagesOlderPeriod.ToUniString() : "null"), Microsoft.Win32.RegistryValueKind.String);
                    registryKey.SetValue("ArchiveConversationsPeriod", (m_archiveConversationsOlderPeriod != null ? m_archiveConversationsOlderPeriod.ToUniString() : "null"), Microsoft.Win32.RegistryValueKind.String);
                    registryKey.SetValue("ArchiveUnreadMessages", (m_archiveUnreadMessages == true ? bool.TrueString : bool.FalseString), Microsoft.Win32.RegistryValueKind.String);
                    registryKey.SetValue("ArchiveTasks", (m_archiveTasks == true ? bool.TrueString : bool.FalseString), Microsoft.Win32.RegistryValueKind.String);
                    registryKey.SetValue("ArchiveTasksOnlyOverdue", (m_archiveTasksOnlyOverdue == true ? bool.TrueString : bool.FalseString), Microsoft.Win32.RegistryValueKind.String);

                    // Joins the categories with the $SEPARATOR$ marker, e.g. { "A", "B" } becomes
                    // "A$SEPARATOR$B"; a null array is stored as an empty string.
                    string value = "";

                    if (m_excludedCategories != null)
                    {
                        foreach (string category in m_excludedCategories)
                        {
                            if (value.Length > 0)
                                value += "$SEPARATOR$";

                            value += category;
                        }
                    }

                    registryKey.SetValue("ExcludedCategories", value, Microsoft.Win32.RegistryValueKind.String);


                    // Only a plan that was actually written becomes esSaved; a cancelled or
                    // deleted plan keeps its status after its subkey is removed.
                    m_status = Senders_Db.DbEntityStatus.esSaved;
                }

                registryKey.Close();
            }
        }

        public bool Load(ref Microsoft.Win32.RegistryKey parentKey, string registryId)
        {
            // Reads one plan from the named subkey of parentKey and returns false when that subkey
            // does not open. A missing value leaves its field as it was, so a fresh JobPlan keeps
            // its defaults there. A value that is present but cannot be parsed makes its Convert
            // call throw.
            Microsoft.Win32.RegistryKey registryKey;

            bool retVal = false;

            if ((registryKey = parentKey.OpenSubKey(registryId)) != null)
            {
                Object result = null;

                if ((result = registryKey.GetValue("PlanId")) != null)
                    m_planId = Convert.ToUInt32(result.ToString());

                if ((result = registryKey.GetValue("JobId")) != null)
                    m_jobId = Convert.ToUInt32(result.ToString());

                if ((result = registryKey.GetValue("PlannedTo")) != null)
                    m_nextExecDate = new DateTime(Convert.ToInt64(result.ToString()));

                if ((result = registryKey.GetValue("Repeatable")) != null)
                    m_repeatable = Convert.ToBoolean(result.ToString());

                if ((result = registryKey.GetValue("Active")) != null)
                    m_active = Convert.ToBoolean(result.ToString());

                if ((result = registryKey.GetValue("SendEmail")) != null)
                    m_sendEmail = Convert.ToBoolean(result.ToString());

                if ((result = registryKey.GetValue("ArchiveUnreadMessages")) != null)
                    m_archiveUnreadMessages = Convert.ToBoolean(result.ToString());

                // unit
                if ((result = registryKey.GetValue("RepeatPeriod")) != null)
                    m_repeatPeriod = new PeriodRange(true, result.ToString());

                if ((result = registryKey.GetValue("ArchiveMessagesPeriod")) != null)
                    m_archiveMessagesOlderPeriod = new PeriodRange(true, result.ToString());

                if ((result = registryKey.GetValue("ArchiveConversationsPeriod")) != null)
                    m_archiveConversationsOlderPeriod = new PeriodRange(true, result.ToString());

                if ((result = registryKey.GetValue("ArchiveTasks")) != null)
                    m_archiveTasks = Convert.ToBoolean(result.ToString());

                if ((result = registryKey.GetValue("ArchiveTasksOnlyOverdue")) != null)
                    m_archiveTasksOnlyOverdue = Convert.ToBoolean(result.ToString());

                if ((result = registryKey.GetValue("ExcludedCategories")) != null)
                {
                    // An empty string becomes null, and text without the marker becomes a
                    // one-element array. Otherwise Split drops empty pieces, so
                    // "A$SEPARATOR$$SEPARATOR$B" gives { "A", "B" }.
                    string value = result.ToString();

                    if (value.Length == 0)
                        m_excludedCategories = null;
                    else if (value.IndexOf("$SEPARATOR$") < 0)
                    {
                        m_excludedCategories = new string[1];
                        m_excludedCategories[0] = value;
                    }
                    else
                        m_excludedCategories = value.Split(new string[] { "$SEPARATOR$" }, StringSplitOptions.RemoveEmptyEntries);
                }

                // Loaded plans count as saved, so a later SetModified marks them esModified.
                m_status = Senders_Db.DbEntityStatus.esSaved;

                registryKey.Close();

                retVal = true;
            }

            return (retVal);
        }
    }


    public class JobPlans : List<JobPlan>
    {
        //
        // RESOURCE MANAGEMENT
        //
        // generates a new ID different from any ID of any already seen job plan
        // zero is not included in the range
        public UInt32 GenerateId()
        {
            // Takes the highest existing id plus one: ids 3 and 7 give 8, and an empty list gives
            // 1. Gaps left by removed plans are not reused.
            UInt32 retVal = 0;

            foreach (JobPlan plan in this)
            {
                if (plan.Id > retVal)
                    retVal = plan.Id;
            }

            return (retVal + 1);
        }

        // MANAGE CONFIGURATION DATA

        public void Save()
        {
            // Saves each plan on its own, and each call reopens the configuration key. Deleted or
            // cancelled plans lose their subkeys here.
            foreach (JobPlan plan in this)
            {
                plan.Save();
            }
        }

        public void Load()
        {
            // Adds one plan per subkey of the JobsPlan key, appending to whatever the list already
            // holds, so loading twice without clearing duplicates the plans. Subkeys that do not
            // open are skipped.
            Microsoft.Win32.RegistryKey registryKey = null;

            RegConfig.OpenConfigKey(out registryKey, "JobsPlan", true);

            if (registryKey != null)
            {
                string[] subKeys = registryKey.GetSubKeyNames();

                foreach (string keyName in subKeys)
                {
                    JobPlan jobPlan = new JobPlan();

                    if (jobPlan.Load(ref registryKey, keyName))
                        this.Add(jobPlan);
                }

                registryKey.Close();
            }
        }
    }
}
