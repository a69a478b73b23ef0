/*
 * Exercises archiving: ConfigUi.SeedStores fills a mailbox store and an archive store, the
 * configuration window and its job, plan, category and folder dialogs are driven through nested
 * Harness.AnswerDialog callbacks, and the archiving manager's run is awaited by pumping until a
 * report appears. The tests that go through the window make things in the order the dialogs need
 * them: a mapping before a job, and a job before a plan. Other tests build Configuration,
 * mappings, jobs and plans directly and check what a run moves, what is saved to and read back
 * from the registry, and how PeriodRange adds and parses periods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using OutlookStandIn.Outlook;
using YourAssistant4Outlook.Config;
using Xunit;

namespace YourAssistant4Outlook.Tests
{
    /// <summary>
    /// Archiving: folder mappings, jobs and plans made in the configuration window, the runs of the
    /// archiving manager, and the rules they rest on.
    /// </summary>
    public class ArchivingTests
    {
        /// <summary>
        /// Used as the target of a mapping rule to keep a source folder out of archiving, as the
        /// run test shows for Projects\Alpha.
        /// </summary>
        private const string DoNotArchive = "\\$$DO$$NOT$$ARCHIVE$$";
        /// <summary>
        /// These paths start with one backslash and the store name, and get a folder path appended.
        /// </summary>
        private static readonly string Mailbox = "\\" + ConfigUi.MailboxStore + "\\";
        private static readonly string Archive = "\\" + ConfigUi.ArchiveStore + "\\";

        /// <summary>
        /// Waits for the archiving manager (10 s timer) to finish a run.
        /// </summary>
        private static JobReport WaitForReport(Harness harness)
        {
            // Pumps for up to 40000 ms until the manager holds any report; the assert fails the
            // test if none comes.
            Assert.True(Harness.Pump(() => harness.AddIn.ArchivingManager.Reports.Count > 0, 40000));
            // the moves from the worker thread reach the explorer through posted calls
            Harness.Pump(300);
            // The last value is the newest report, since the history test shows the keys, which
            // come from the finish times, are kept in time order.
            return harness.AddIn.ArchivingManager.Reports.Values.Last();
        }

        [Fact]
        public void PlanMadeInDialogArchivesOldMailAndReports()
        {
            using (Harness harness = Harness.Start())
            {
                ConfigUi.SeedStores(harness);
                // Marking this mail unread makes it one of the items the run must leave behind.
                Harness.Item(harness.Folder(Mailbox + "Projects\\Alpha"), "Alpha timeline").UnRead = true;

                using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                {
                    // The enum value is used as the index, so the combo box lists the mapping
                    // types in MappingType's order.
                    Harness.Control<ComboBox>(dlg, "cbMapType").SelectedIndex = (int)MappingType.Automatic;

                    using (Harness.AnswerDialog<ArchivingJobDlg>(job =>
                    {
                        TextBox name = Harness.Control<TextBox>(job, "tbJobName");
                        name.Text = "Old mail";
                        // Modified is set as typing would set it; the refusal test shows that a
                        // name not marked as modified is treated like the untouched default.
                        name.Modified = true;
                        Harness.Control<ComboBox>(job, "cbSortStore").SelectedIndex = 1;
                        Harness.Control<ComboBox>(job, "cbArchiveStore").SelectedIndex = 1;
                        ConfigUi.Click(Harness.Control<Button>(job, "btnSave"));
                    }))
                    {
                        ConfigUi.Click(Harness.Control<Button>(dlg, "btnNewJob"));
                    }

                    using (Harness.AnswerDialog<JobPlanDlg>(plan =>
                    {
                        Harness.Control<ComboBox>(plan, "cbJob").SelectedIndex = 1;
                        // The plan starts 2 s from now: the refusal test shows that a start in the
                        // past is not saved, and a near start lets the manager's next run pick it
                        // up.
                        Harness.Control<DateTimePicker>(plan, "dtpExecTime").Value = DateTime.Now.AddSeconds(2);
                        // Repeats every 1 day and archives only mail older than 10 days; the
                        // repeat is why the plan stays valid after the run.
                        Harness.Control<NumericUpDown>(plan, "udValue").Value = 1;
                        Harness.Control<ComboBox>(plan, "cbUnit").SelectedIndex = (int)RepeatableUnit.unitDays;
                        Harness.Control<CheckBox>(plan, "cbArchiveMessagesOlderThan").Checked = true;
                        Harness.Control<NumericUpDown>(plan, "udArchiveMessagesOlderThan").Value = 10;
                        Harness.Control<ComboBox>(plan, "cbArchiveMessagesOlderThanUnit").SelectedIndex = (int)RepeatableUnit.unitDays;
                        Harness.Control<CheckBox>(plan, "cbSendEmail").Checked = true;
                        Harness.Control<CheckBox>(plan, "cbExcludeCategories").Checked = true;
                        using (Harness.AnswerDialog<SelectCategoryDlg>(categories =>
                        {
                            ListView list = Harness.Control<ListView>(categories, "lvCategories");
                            // SubItems[1] holds the category's name; checking that row excludes
                            // the category from the run.
                            list.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Red Category").Checked = true;
                            ConfigUi.Click(Harness.Control<Button>(categories, "btnOK"));
                        }))
                        {
                            ConfigUi.Click(Harness.Control<Button>(plan, "btnCategories"));
                        }
                        ConfigUi.Click(Harness.Control<Button>(plan, "btnSave"));
                    }))
                    {
                        ConfigUi.Click(Harness.Control<Button>(dlg, "btnNewPlan"));
                    }
                    // OK in the main window keeps the new mapping type, job and plan.
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnOK"));
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                }

                JobReport report = WaitForReport(harness);
                Assert.Equal("Old mail", report.JobName);
                Assert.Equal(JobReport.Result.finishedSuccessfully, report.Status);

                // old mail moved, into folders created under the Automatic mapping
                Assert.NotNull(Harness.Item(harness.Folder(Archive + "Inbox"), "Woodgrove monthly digest"));
                Assert.NotNull(Harness.Item(harness.Folder(Archive + "Deleted Items"), "Limited offer"));
                Assert.NotNull(Harness.Item(harness.Folder(Archive + "Projects\\Alpha"), "Alpha requirements draft"));
                Assert.NotNull(Harness.Item(harness.Folder(Archive + "Projects\\Beta"), "Beta budget"));
                Assert.NotNull(Harness.Item(harness.Folder(Archive + "Customers\\Contoso"), "Order confirmation"));
                // new, unread, excluded category and open task stay
                Assert.NotNull(Harness.Item(harness.Folder(Mailbox + "Inbox"), "Team meeting notes"));
                Assert.NotNull(Harness.Item(harness.Folder(Mailbox + "Projects\\Alpha"), "Alpha timeline"));
                Assert.NotNull(Harness.Item(harness.Folder(Mailbox + "Projects\\Alpha"), "RE: Alpha requirements draft"));
                Assert.NotNull(Harness.Item(harness.Folder(Mailbox + "Customers\\Contoso"), "Shipping update"));
                Assert.NotNull(Harness.Item(harness.Folder(Mailbox + "Inbox"), "RE: Contract renewal"));
                // The report's count line is TEXT_96 formatted with 5, one for each mail asserted
                // moved above.
                Assert.Contains(report, i => i.Text == String.Format(ResourceString.Get("TEXT_96"), 5));

                // the repeating plan gets its next date
                JobPlan jobPlan = harness.AddIn.Config.JobPlans.Single();
                Assert.True(jobPlan.Valid);
                // The next date is one day after the run's start, from the plan's repeat of 1 day.
                Assert.Equal(report.StartTime.AddDays(1), jobPlan.PlannedTo);

                // the report mail went to the user
                OutlookItem mail = Harness.Item(harness.Folder(Mailbox + "Sent Items"), String.Format(ResourceString.Get("TEXT_76"), "Old mail"));
                Assert.NotNull(mail);
                Assert.Contains(JobReport.StatusText(JobReport.Result.finishedSuccessfully), mail.Body);

                // and the report is in the window's history
                List<string> lines = null;
                using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                {
                    Harness.Control<TabControl>(dlg, "tabControl1").SelectedTab = Harness.Control<TabPage>(dlg, "tabReports");
                    ListView reports = Harness.Control<ListView>(dlg, "lvReports");
                    // Selecting the first report fills lvReportItems with its lines, which are
                    // appended after the report rows.
                    reports.Items[0].Selected = true;
                    // Each report row contributes its name and, from SubItems[3], its status text.
                    lines = reports.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[3].Text)
                        .Concat(Harness.Control<ListView>(dlg, "lvReportItems").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text)).ToList();
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnCancel"));
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                }
                Assert.Equal("Old mail " + JobReport.StatusText(JobReport.Result.finishedSuccessfully), lines[0]);
                Assert.Contains(String.Format(ResourceString.Get("TEXT_96"), 5), lines);
                // the Cancel reloaded the plan with its next date
                Assert.Equal(report.StartTime.AddDays(1), harness.AddIn.Config.JobPlans.Single().PlannedTo);
            }
        }

        [Fact]
        public void JobWithoutNameAndPlanInThePastAreRefused()
        {
            // These lists record each check as the save button's state and the status text, and
            // are compared in order at the end.
            List<string> job = new List<string>();
            List<string> plan = new List<string>();
            List<string> folders = null;

            using (Harness harness = Harness.Start())
            {
                ConfigUi.SeedStores(harness);

                using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                {
                    using (Harness.AnswerDialog<ArchivingJobDlg>(jobDlg =>
                    {
                        Button save = Harness.Control<Button>(jobDlg, "btnSave");
                        ToolStripStatusLabel status = (ToolStripStatusLabel)Harness.Control<StatusStrip>(jobDlg, "statusStrip1").Items[0];
                        TextBox name = Harness.Control<TextBox>(jobDlg, "tbJobName");
                        ComboBox archiveStore = Harness.Control<ComboBox>(jobDlg, "cbArchiveStore");
                        // Toggling the archive store from 0 back to 1 makes the dialog check its
                        // input again before the save state and the status are read.
                        Action check = () =>
                        {
                            archiveStore.SelectedIndex = 0;
                            archiveStore.SelectedIndex = 1;
                            job.Add(save.Enabled + " " + status.Text);
                        };
                        Harness.Control<ComboBox>(jobDlg, "cbSortStore").SelectedIndex = 1;
                        // the default name untouched
                        check();
                        // a name, but no mapping between the stores yet
                        name.Text = "Job";
                        name.Modified = true;
                        check();
                        ArchivingFoldersMapping mapping = new ArchivingFoldersMapping();
                        // The mapping is added to the configuration while the dialog is open; the
                        // next check then allows saving.
                        mapping.SetNew(1, 2, MappingType.Automatic);
                        harness.AddIn.Config.AddFolderMapping(mapping);
                        check();
                        // a cleared name
                        name.Text = "";
                        name.Modified = true;
                        check();
                        ConfigUi.Click(Harness.Control<Button>(jobDlg, "btnCancel"));
                    }))
                    {
                        ConfigUi.Click(Harness.Control<Button>(dlg, "btnNewJob"));
                    }

                    // Jobs added straight to the configuration while the window is open are
                    // dropped as well by the final Cancel, as the empty job list shows.
                    ArchivingJob archivingJob = harness.AddIn.Config.AddArchivingJob(1, 2);
                    archivingJob.Name = "Job";
                    harness.AddIn.Config.AddArchivingJob(1, 2).Name = "Other";
                    // editing it: not another job's name; a custom mapping needs a folder, which may
                    // be one the filter hides
                    using (Harness.AnswerDialog<ArchivingJobDlg>(jobDlg =>
                    {
                        Button save = Harness.Control<Button>(jobDlg, "btnSave");
                        ToolStripStatusLabel status = (ToolStripStatusLabel)Harness.Control<StatusStrip>(jobDlg, "statusStrip1").Items[0];
                        // Another job's name is refused; setting the job's own name back is then
                        // accepted.
                        Harness.Control<TextBox>(jobDlg, "tbJobName").Text = "Other";
                        job.Add(save.Enabled + " " + status.Text);
                        Harness.Control<TextBox>(jobDlg, "tbJobName").Text = "Job";
                        // Choosing a custom mapping with no folder yet refuses saving again.
                        Harness.Control<RadioButton>(jobDlg, "rbCustomMapping").Checked = true;
                        job.Add(save.Enabled + " " + status.Text);
                        // twice: the picker shows each folder once, with what was checked before
                        for (int i = 0; i < 2; i++)
                        {
                            using (Harness.AnswerDialog<SelectFolderDlg>(picker =>
                            {
                                // The folder list loads with a progress bar shown, so the callback
                                // waits until the bar is hidden.
                                Harness.Pump(() => !Harness.Control<ProgressBar>(picker, "pbGetFolders").Visible);
                                Harness.Control<CheckBox>(picker, "cbShowAsList").Checked = true;
                                Harness.Control<TextBox>(picker, "tbFilterPath").Text = "Alpha";
                                // Filtering on Alpha in list view and then going back to the tree
                                // leaves Projects\Beta in the tree, so it can still be checked.
                                Harness.Control<CheckBox>(picker, "cbShowAsList").Checked = false;
                                TreeView tree = Harness.Control<TreeView>(picker, "tvFoldersTree");
                                TreeNode beta = tree.Nodes.Find("Projects\\Beta", true)[0];
                                beta.Checked = true;
                                // as a click on the box does
                                typeof(TreeView).GetMethod("OnAfterCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { new TreeViewEventArgs(beta, TreeViewAction.ByMouse) });
                                bool ok = Harness.Control<Button>(picker, "btnOK").Enabled;
                                job.Add(ok.ToString());
                                // OK when enabled, otherwise Cancel, so each round always closes
                                // the picker.
                                ConfigUi.Click(Harness.Control<Button>(picker, ok ? "btnOK" : "btnCancel"));
                            }))
                            {
                                ConfigUi.Click(Harness.Control<Button>(jobDlg, "btnDefineMapping"));
                            }
                        }
                        job.Add(save.Enabled + " " + status.Text);
                        // The save state decides the button, so a refused job still closes the
                        // dialog.
                        ConfigUi.Click(Harness.Control<Button>(jobDlg, save.Enabled ? "btnSave" : "btnCancel"));
                    }))
                    using (ArchivingJobDlg editDlg = new ArchivingJobDlg())
                    {
                        editDlg.Job = archivingJob;
                        editDlg.ShowDialog();
                    }
                    // ArchiveFolders holds Projects\Beta once, though it was checked in two picker
                    // rounds.
                    folders = archivingJob.ArchiveFolders;
                    using (Harness.AnswerDialog<JobPlanDlg>(planDlg =>
                    {
                        Button save = Harness.Control<Button>(planDlg, "btnSave");
                        ToolStripStatusLabel status = (ToolStripStatusLabel)Harness.Control<StatusStrip>(planDlg, "statusStrip1").Items[0];
                        Harness.Control<ComboBox>(planDlg, "cbJob").SelectedIndex = 1;
                        Harness.Control<CheckBox>(planDlg, "cbArchiveMessagesOlderThan").Checked = true;
                        Harness.Control<NumericUpDown>(planDlg, "udArchiveMessagesOlderThan").Value = 10;
                        Harness.Control<ComboBox>(planDlg, "cbArchiveMessagesOlderThanUnit").SelectedIndex = 1;
                        plan.Add(save.Enabled + " " + status.Text);
                        // An execution time an hour ago refuses the plan.
                        Harness.Control<DateTimePicker>(planDlg, "dtpExecTime").Value = DateTime.Now.AddHours(-1);
                        plan.Add(save.Enabled + " " + status.Text);
                        Harness.Control<DateTimePicker>(planDlg, "dtpExecTime").Value = DateTime.Now.AddHours(1);
                        // A repeat value of 0 refuses it with another status.
                        Harness.Control<NumericUpDown>(planDlg, "udValue").Value = 0;
                        plan.Add(save.Enabled + " " + status.Text);
                        ConfigUi.Click(Harness.Control<Button>(planDlg, "btnCancel"));
                    }))
                    {
                        ConfigUi.Click(Harness.Control<Button>(dlg, "btnNewPlan"));
                    }
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnCancel"));
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                }
                Assert.Empty(harness.AddIn.Config.JobPlans);
                Assert.Empty(harness.AddIn.Config.ArchivingJobs);
            }

            // The checks in order: untouched name, no mapping, mapping added, cleared name,
            // another job's name, custom mapping without a folder, the two picker rounds, and the
            // job with its folder.
            Assert.Equal(new string[] {
                "False " + ResourceString.Get("TEXT_57"),
                "False " + ResourceString.Get("TEXT_62"),
                "True " + ResourceString.Get("TEXT_63"),
                "False " + ResourceString.Get("TEXT_57"),
                "False " + ResourceString.Get("TEXT_61"),
                "False " + ResourceString.Get("TEXT_60"),
                "True",
                "True",
                "True " + ResourceString.Get("TEXT_63") }, job);
            Assert.Equal(new string[] { "Projects\\Beta" }, folders);
            // Valid with the defaults, then a time in the past, then a repeat of 0.
            Assert.Equal(new string[] {
                "True " + ResourceString.Get("TEXT_63"),
                "False " + ResourceString.Get("TEXT_85"),
                "False " + ResourceString.Get("TEXT_82") }, plan);
        }

        [Fact]
        public void RunHonoursTasksConversationsSelectedFoldersAndExcludedFolder()
        {
            using (Harness harness = Harness.Start())
            {
                uint[] stores = ConfigUi.SeedStores(harness);
                Configuration config = harness.AddIn.Config;

                ArchivingFoldersMapping mapping = new ArchivingFoldersMapping();
                // A Manual mapping archives Inbox into the archive's Inbox and marks
                // Projects\Alpha with DoNotArchive.
                mapping.SetNew(stores[0], stores[1], MappingType.Manual);
                mapping.Add("Inbox", "Inbox");
                mapping.Add("Projects\\Alpha", DoNotArchive);
                config.AddFolderMapping(mapping);

                ArchivingJob job = config.AddArchivingJob(stores[0], stores[1]);
                job.Name = "Inbox tasks";
                // With ArchiveAllFolders off only the listed folders are looked at, so
                // Projects\Beta is never touched.
                job.ArchiveAllFolders = false;
                job.ArchiveFolders.Add("Inbox");
                job.ArchiveFolders.Add("Projects\\Alpha");

                // The start lies a minute in the past, which this direct call accepts, unlike the
                // plan dialog, so the plan is already due.
                JobPlan plan = config.AddJobPlan(job.Id, DateTime.Now.AddMinutes(-1), true);
                // Mail must be older than 10 days and its conversation quiet for 15; unread mail
                // is allowed and only overdue tasks are archived.
                plan.MessagesOlderPeriod = new PeriodRange(10, RepeatableUnit.unitDays);
                plan.ConversationsOlderPeriod = new PeriodRange(15, RepeatableUnit.unitDays);
                plan.ArchiveUnread = true;
                plan.ArchiveTasks = true;
                plan.ArchiveTasksOnlyOverdue = true;

                JobReport report = WaitForReport(harness);

                Assert.Equal(JobReport.Result.finishedSuccessfully, report.Status);
                // an overdue task in a quiet conversation goes
                Assert.NotNull(Harness.Item(harness.Folder(Archive + "Inbox"), "RE: Contract renewal"));
                // a conversation active within 15 days stays, as do newer mails
                Assert.NotNull(Harness.Item(harness.Folder(Mailbox + "Inbox"), "Woodgrove monthly digest"));
                Assert.NotNull(Harness.Item(harness.Folder(Mailbox + "Inbox"), "Team meeting notes"));
                // an excluded folder and a folder the job does not select stay
                Assert.Equal(3, harness.Folder(Mailbox + "Projects\\Alpha").GetItems().Count);
                Assert.NotNull(Harness.Item(harness.Folder(Mailbox + "Projects\\Beta"), "Beta budget"));
                // Only one mail, the overdue task, was moved, so the count line reads 1.
                Assert.Contains(report, i => i.Text == String.Format(ResourceString.Get("TEXT_96"), 1));
                // a plan without repeat is done, and no report mail was asked for
                Assert.False(plan.Valid);
                Assert.Null(Harness.Item(harness.Folder(Mailbox + "Sent Items"), String.Format(ResourceString.Get("TEXT_76"), "Inbox tasks")));
            }
        }

        [Fact]
        public void ReportHistoryKeepsTheNewestReports()
        {
            using (Harness harness = Harness.Start())
            {
                using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                {
                    // The history limit is set through the window, and OK writes it to the
                    // registry.
                    Harness.Control<NumericUpDown>(dlg, "udMaxHistoryReports").Value = 2;
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnOK"));
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                }
            }
            Assert.Equal(2, (int)ConfigUi.RegValue("ArchivingManager", "MaxHistoryReports"));
            // a report without its log
            using (RegistryKey noLog = Registry.CurrentUser.CreateSubKey("Software\\YourAssistant add-in\\Outlook\\Properties\\ArchivingManager\\Reports\\20240501070000"))
            {
                noLog.SetValue("JobName", "No log");
                noLog.SetValue("StartTime", new DateTime(2024, 5, 1, 7, 0, 0).Ticks, RegistryValueKind.QWord);
            }

            using (Harness harness = Harness.Start(keepRegistry: true))
            {
                ArchivingManager manager = harness.AddIn.ArchivingManager;
                Assert.Equal("No log", manager.Reports["20240501070000"].JobName);
                for (int i = 0; i < 3; i++)
                {
                    JobReport report = new JobReport();
                    report.AddInfo("run " + i);
                    // Each report finishes one second after the one before, and its key is that
                    // finish time.
                    report.SetFinished(new DateTime(2024, 5, 1, 8, 0, i), false);
                    manager.Save(report);
                }

                string[] kept = { "20240501080001", "20240501080002" };
                // With a limit of 2, saving three reports keeps the two newest; the hand-made
                // report and run 0, the oldest, are dropped from memory and from the registry
                // alike.
                Assert.Equal(kept, manager.Reports.Keys.ToArray());
                RegistryKey reports = Registry.CurrentUser.OpenSubKey("Software\\YourAssistant add-in\\Outlook\\Properties\\ArchivingManager\\Reports");
                Assert.Equal(kept, reports.GetSubKeyNames().OrderBy(n => n).ToArray());
                // Single shows that SetFinished with false added no line to the report beyond the
                // AddInfo text.
                Assert.Equal("run 2", manager.Reports[kept[1]].Single().Text);
            }
        }

        [Fact]
        public void PeriodRangeUsesCalendarMonthsAndRoundTrips()
        {
            PeriodRange month = new PeriodRange(1, RepeatableUnit.unitMonths);
            // One calendar month from the 31st clamps to the last day of the shorter month and
            // keeps the time of day: the 28th in a common year, the 29th in a leap year.
            Assert.Equal(new DateTime(2023, 2, 28, 9, 30, 0), month.AddPeriodToDateTime(new DateTime(2023, 1, 31, 9, 30, 0)));
            Assert.Equal(new DateTime(2024, 2, 29), month.AddPeriodToDateTime(new DateTime(2024, 1, 31)));
            // Going back one month from the 31st lands on the previous month's 31st, as that month
            // has 31 days.
            Assert.Equal(new DateTime(2023, 12, 31), month.SubtractFromDateTime(new DateTime(2024, 1, 31)));
            // Hours counts a month as 30 days: 30 × 24 = 720.
            Assert.Equal(720UL, month.Hours);

            // Two weeks add 14 days; 36 hours add one day and 12 hours.
            Assert.Equal(new DateTime(2024, 3, 15), new PeriodRange(2, RepeatableUnit.unitWeeks).AddPeriodToDateTime(new DateTime(2024, 3, 1)));
            Assert.Equal(new DateTime(2024, 3, 2, 12, 0, 0), new PeriodRange(36, RepeatableUnit.unitHours).AddPeriodToDateTime(new DateTime(2024, 3, 1)));
            // Ten days back from the 1st of a month that follows a 29-day February lands on the
            // 20th.
            Assert.Equal(new DateTime(2024, 2, 20), new PeriodRange(10, RepeatableUnit.unitDays).SubtractFromDateTime(new DateTime(2024, 3, 1)));

            // no period leaves the date alone
            Assert.Equal(new DateTime(2024, 3, 1), new PeriodRange(0, RepeatableUnit.unitDays).AddPeriodToDateTime(new DateTime(2024, 3, 1)));
            // The stored text null reads as no period.
            Assert.Equal(new DateTime(2024, 3, 1), new PeriodRange(true, "null").SubtractFromDateTime(new DateTime(2024, 3, 1)));

            // the stored and the shown forms read back
            foreach (RepeatableUnit unit in new RepeatableUnit[] { RepeatableUnit.unitHours, RepeatableUnit.unitDays, RepeatableUnit.unitWeeks, RepeatableUnit.unitMonths })
            {
                PeriodRange period = new PeriodRange(3, unit);
                // ToUniString is the form the (bool, string) constructor reads, and ToString the
                // form the string constructor reads; both keep the value and the unit for every
                // unit.
                PeriodRange stored = new PeriodRange(true, period.ToUniString());
                PeriodRange shown = new PeriodRange(period.ToString());
                Assert.Equal(unit, stored.Unit);
                Assert.Equal(3u, stored.Value);
                Assert.Equal(unit, shown.Unit);
                Assert.Equal(3u, shown.Value);
            }
        }

        [Fact]
        public void MappingLookupsSkipDeletedMappingsAndSurviveSaving()
        {
            // Deleting the add-in key gives the Save and Load below an empty registry to start
            // from.
            Registry.CurrentUser.DeleteSubKeyTree(Harness.AddInRegistryKey, false);

            Configuration config = new Configuration();
            ArchivingFoldersMapping manual = new ArchivingFoldersMapping();
            manual.SetNew(1, 2, MappingType.Manual);
            manual.Add("Inbox\\Projects", "Projects");
            manual.Add("Deleted Items", DoNotArchive);
            config.AddFolderMapping(manual);
            ArchivingFoldersMapping automatic = new ArchivingFoldersMapping();
            automatic.SetNew(1, 3, MappingType.Automatic);
            config.AddFolderMapping(automatic);
            ArchivingFoldersMapping cancelled = new ArchivingFoldersMapping();
            cancelled.SetNew(2, 1, MappingType.Manual);
            // A mapping marked deleted before it is added is skipped by the lookups below and is
            // not saved.
            cancelled.SetDeleted();
            config.AddFolderMapping(cancelled);

            ArchivingFoldersMapping found;
            ArchivingFoldersMappings storeMappings;
            Assert.True(config.GetFolderMapping(1, 2, out found));
            Assert.Same(manual, found);
            Assert.False(config.GetFolderMapping(2, 1, out found));
            // No mapping from store 3 was ever added; the Automatic one goes the other way, from 1
            // to 3.
            Assert.False(config.GetFolderMapping(3, 1, out found));
            Assert.True(config.GetStoreMappings(1, out storeMappings));
            // Store 1 is the source of two live mappings, to 2 and to 3.
            Assert.Equal(2, storeMappings.Count);
            // Store 2 is a target of one mapping and the source only of the deleted one, so it has
            // none.
            Assert.False(config.GetStoreMappings(2, out storeMappings));

            ArchivingJob job = config.AddArchivingJob(1, 2);
            job.Name = "old name";
            // The first Save writes the job and the mapping; the second, after the changes, must
            // overwrite them.
            config.Save();
            // a changed rule replaces the old one, a renamed job too
            manual.Add("Inbox\\Projects", "Old projects");
            job.Name = "new name";
            config.Save();

            Configuration loaded = new Configuration();
            loaded.Load();
            Assert.True(loaded.GetFolderMapping(1, 2, out found));
            Assert.Equal(MappingType.Manual, found.Type);
            Assert.Equal("Old projects", found.GetArchivingFolder("Inbox\\Projects"));
            Assert.Equal(DoNotArchive, found.GetArchivingFolder("Deleted Items"));
            // A folder with no rule gives null, unlike the excluded Deleted Items, which gives
            // DoNotArchive.
            Assert.Null(found.GetArchivingFolder("Inbox"));
            Assert.False(loaded.GetFolderMapping(2, 1, out found));
            Assert.Equal("new name", loaded.ArchivingJobs.Single().Name);

            // a deleted mapping is gone after saving
            Assert.True(loaded.GetFolderMapping(1, 3, out found));
            found.SetDeleted();
            loaded.Save();
            // Reload after Save shows that the deleted mapping was removed from what is stored,
            // while the other one stays.
            loaded.Reload();
            Assert.False(loaded.GetFolderMapping(1, 3, out found));
            Assert.True(loaded.GetFolderMapping(1, 2, out found));
        }
    }
}
