/*
 * Loads and saves the settings page controls against the Main and MessageSorting values through
 * RegConfig. LoadSettings reads each value over a default, fills the language combo and records
 * which entry it showed. SaveSettings writes every value back, but writes the language only when
 * the chosen entry differs from the one shown. SaveSettings therefore needs LoadSettings to have
 * run first, because that sets m_languageIndex. A language change also switches the UI culture of
 * the calling thread and renews the bar captions.
 */
using System;
using System.Globalization;
using System.Threading;

namespace YourAssistant4Outlook.Config
{
    /// <summary>
    /// Settings page: the Main and MessageSorting values of the configuration key.
    /// </summary>
    public partial class ConfigDlg
    {
        // Culture names of the language combo items LANG_0..LANG_3; "" is the system default
        private static readonly string[] m_languageIds = { "", "en", "de", "fr" };

        // Language combo index shown on load
        private int m_languageIndex;

        private void LoadSettings()
        {
            // The defaults are those that the readers of the values use when a value is absent
            bool checkForUpdates = true;
            // With no LanguageId stored, langId stays empty, which is the system default entry.
            string langId = "";
            uint selectionLimit = 10;
            bool sortFromInboxOnly = false;
            bool offerArchivingFolders = false;
            bool allowAutoSorting = false;
            bool autoSortOnlyIfCopy = false;
            bool autoSortOnlyIfUniqueFolder = false;
            bool addOtherFolder = false;
            bool incrementPriority = false;

            RegConfig.GetConfigProperty("Main", "CheckForUpdates", ref checkForUpdates);
            RegConfig.GetConfigProperty("Main", "LanguageId", ref langId);
            RegConfig.GetConfigProperty("MessageSorting", "SelectionLimit", ref selectionLimit);
            RegConfig.GetConfigProperty("MessageSorting", "SortFromInboxOnly", ref sortFromInboxOnly);
            RegConfig.GetConfigProperty("MessageSorting", "OfferArchivingFolders", ref offerArchivingFolders);
            RegConfig.GetConfigProperty("MessageSorting", "AllowAutoSorting", ref allowAutoSorting);
            RegConfig.GetConfigProperty("MessageSorting", "AutoSortOnlyIfCopy", ref autoSortOnlyIfCopy);
            RegConfig.GetConfigProperty("MessageSorting", "AutoSortOnlyIfUniqueFolder", ref autoSortOnlyIfUniqueFolder);
            RegConfig.GetConfigProperty("MessageSorting", "AddOtherFolder", ref addOtherFolder);
            RegConfig.GetConfigProperty("MessageSorting", "IncrementPriority", ref incrementPriority);

            cbCheckForUpdates.Checked = checkForUpdates;

            // The first item names the culture that the system default stands for
            cbLanguage.Items.Clear();
            // With a DefaultLangId of "de", for example, the first item reads as the LANG_0 text
            // followed by " (de)".
            if (Globals.ThisAddIn.DefaultLangId.Length > 0)
                cbLanguage.Items.Add(ResourceString.Get("LANG_0") + " (" + Globals.ThisAddIn.DefaultLangId + ")");
            else
                cbLanguage.Items.Add(ResourceString.Get("LANG_0"));
            cbLanguage.Items.Add(ResourceString.Get("LANG_1"));
            cbLanguage.Items.Add(ResourceString.Get("LANG_2"));
            cbLanguage.Items.Add(ResourceString.Get("LANG_3"));

            // Matching ignores case, so a stored "DE" selects index 2. A stored culture that is
            // not in m_languageIds leaves index 0.
            m_languageIndex = 0;
            for (int i = 0; i < m_languageIds.Length; i++)
            {
                if (String.Compare(m_languageIds[i], langId, true) == 0)
                    m_languageIndex = i;
            }
            cbLanguage.SelectedIndex = m_languageIndex;

            // NumericUpDown rejects a Value outside Minimum to Maximum, so the stored limit is
            // clamped first. A stored value above Maximum shows as Maximum.
            udSelectionLimit.Value = Math.Max(udSelectionLimit.Minimum, Math.Min(udSelectionLimit.Maximum, selectionLimit));
            cbSortFromInboxOnly.Checked = sortFromInboxOnly;
            cbOfferArchivingFolders.Checked = offerArchivingFolders;
            cbAllowAutoSorting.Checked = allowAutoSorting;
            cbAutoSortOnlyIfCopy.Checked = autoSortOnlyIfCopy;
            cbAutoSortOnlyIfUniqueFolder.Checked = autoSortOnlyIfUniqueFolder;
            cbAddOtherFolder.Checked = addOtherFolder;
            cbIncrementPriority.Checked = incrementPriority;
        }

        private void SaveSettings()
        {
            RegConfig.SaveConfigProperty("Main", "CheckForUpdates", cbCheckForUpdates.Checked);
            // The decimal Value of the control is cast to uint for storage.
            RegConfig.SaveConfigProperty("MessageSorting", "SelectionLimit", (uint)udSelectionLimit.Value);
            RegConfig.SaveConfigProperty("MessageSorting", "SortFromInboxOnly", cbSortFromInboxOnly.Checked);
            RegConfig.SaveConfigProperty("MessageSorting", "OfferArchivingFolders", cbOfferArchivingFolders.Checked);
            RegConfig.SaveConfigProperty("MessageSorting", "AllowAutoSorting", cbAllowAutoSorting.Checked);
            RegConfig.SaveConfigProperty("MessageSorting", "AutoSortOnlyIfCopy", cbAutoSortOnlyIfCopy.Checked);
            RegConfig.SaveConfigProperty("MessageSorting", "AutoSortOnlyIfUniqueFolder", cbAutoSortOnlyIfUniqueFolder.Checked);
            RegConfig.SaveConfigProperty("MessageSorting", "AddOtherFolder", cbAddOtherFolder.Checked);
            RegConfig.SaveConfigProperty("MessageSorting", "IncrementPriority", cbIncrementPriority.Checked);

            // The language is written only when it was changed, so a stored culture that is not
            // in the list stays as it is
            if (cbLanguage.SelectedIndex >= 0 && cbLanguage.SelectedIndex != m_languageIndex)
            {
                // The combo index picks the culture name. For example, index 3 gives "fr" and
                // index 0 gives the system default entry.
                string langId = m_languageIds[cbLanguage.SelectedIndex];

                RegConfig.SaveConfigProperty("Main", "LanguageId", langId);

                // The menu and toolbar captions are set again in the chosen language
                if (langId.Length > 0)
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(langId);
                else
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(Globals.ThisAddIn.DefaultLangId);

                // Runs only after the new culture is set, so that the captions are read in that
                // language.
                Globals.ThisAddIn.Bars_SetCulture();
            }
        }
    }
}
