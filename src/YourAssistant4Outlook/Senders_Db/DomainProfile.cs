/*
 * Holds one sender domain profile: its name, a set of lowercased email strings, and the sort
 * message stores with their folders, and persists it in the registry as a subkey of the database's
 * Domains key. Save removes the old subkey and, while the profile is Valid, writes the emails and
 * stores below a fresh one; Load reads them back and marks the profile saved. SetNew makes a
 * profile new, edits make a saved profile modified, and SetDeleted cancels or deletes it.
 * DomainProfiles loads one profile per subkey and saves each in turn.
 */
using System;
using System.Collections.Generic;
using Outlook = Microsoft.Office.Interop.Outlook;


namespace YourAssistant4Outlook.Senders_Db {
	public class DomainProfile {

		private string					m_name;				// db key
		private EntityEmailAddresses	m_emails;			// multi string value
		private SortMessageStores		m_sortMsgStores;		// registry subkey
		private DbEntityStatus			m_status;

		/// <summary>
		/// Starts with status unknown, so the profile is not Valid until SetNew or Load runs.
		/// </summary>
		public DomainProfile() {
			m_name = "";
			m_emails = new EntityEmailAddresses();
			m_sortMsgStores = new SortMessageStores();
			m_status = DbEntityStatus.esUnknown;
		}

		public bool							Valid				{ get { return m_status != DbEntityStatus.esUnknown && m_status != DbEntityStatus.esCancelled && m_status != DbEntityStatus.esDeleted; } }
		public DbEntityStatus				Status				{ get { return m_status; } }
		public string 						Name				{ get { return m_name; } }
		public int			 				EmailsCount			{ get { return m_emails.Count; } }
		public int			 				MsgStoresCount		{ get { return m_sortMsgStores.Count; } }

		public EntityEmailAddresses		Emails				{ get { return m_emails; } }
		public SortMessageStores			MsgStores			{ get { return m_sortMsgStores; } }

		public void SetModified()
		{
			if (m_status == DbEntityStatus.esSaved) {
				m_status = DbEntityStatus.esModified;
			}
		}
		public void SetDeleted()
		{
			if (m_status == DbEntityStatus.esNew) {
				m_status = DbEntityStatus.esCancelled;
			} else {
				m_status = DbEntityStatus.esDeleted;
			}
		}
		/// <summary>
		/// A null name keeps the current name. The address is stored lowercase, and any previous
		/// emails and stores are dropped.
		/// </summary>
		public void SetNew(string name, string emailAddress)
		{
			if (name != null) {
				m_name = name;
			}
			m_emails.Clear();
			if (emailAddress != null) {
				m_emails.Add(emailAddress.ToLower());
			}
			m_sortMsgStores.Clear();

			m_status = DbEntityStatus.esNew;
		}


		/// <summary>
		/// Only the argument is lowercased, so it matches stored entries that are lowercase, as
		/// SetNew stores them; the loop runs to the end even after a match.
		/// </summary>
		public bool HasEmail(string emailAddress)
		{
			bool found = false;
			foreach (string email in m_emails) {
				if (email == emailAddress.ToLower()) {
					found = true;
				}
			}
			return found;
		}


		/// <summary>
		/// Uses the current m_name, so after Rename the subkey under the old name is not removed
		/// here.
		/// </summary>
		public void Save()
		{
			Microsoft.Win32.RegistryKey databaseKey = null;
			RegConfig.OpenDatabaseKey(out databaseKey, "Domains", true);

			if (databaseKey != null) {
				Microsoft.Win32.RegistryKey subKeyOld = databaseKey.OpenSubKey(m_name);
				if (subKeyOld != null) {
					subKeyOld.Close();
					databaseKey.DeleteSubKeyTree(m_name);
				}

				if (Valid) {
					// The "Domains" key is closed, and databaseKey goes on with the child key.
					Microsoft.Win32.RegistryKey domainKey = databaseKey.CreateSubKey(m_name);
					databaseKey.Close();
					databaseKey = domainKey;

					m_emails.Save(ref databaseKey);
					m_sortMsgStores.Save(ref databaseKey);

					// we assume that changes do not occur to this object, so the state has dropped to saved
					m_status = DbEntityStatus.esSaved;
				}

				databaseKey.Close();
			}
		}
		/// <summary>
		/// parentKey stays open for the caller; emails and stores are loaded from the subkey before
		/// the subkey is closed.
		/// </summary>
		public bool Load(ref Microsoft.Win32.RegistryKey parentKey, string name)
		{
			Microsoft.Win32.RegistryKey key;
			bool ret = false;

			if ((key = parentKey.OpenSubKey(name)) != null) {
				m_name = name;

				m_emails.Load(ref key);
				m_sortMsgStores.Load(ref key);

				key.Close();

				m_status = DbEntityStatus.esSaved;
				ret = true;
			}
			return ret;
		}

		public bool IsDomainAddress(string emailAddress) {
			bool ret = false;
			foreach (string email in m_emails) {
				ret |= emailAddress.ToLower().IndexOf(email.ToLower()) >= 0;
			}
			return ret;
		}
		/// <summary>
		/// The argument is lowercased first, and the status changes only when an entry was actually
		/// removed.
		/// </summary>
		public void RemoveEmail(string emailAddress) {
			if (m_emails.Remove(emailAddress.ToLower())) { SetModified(); }
		}

		/// <summary>
		/// Scans every store, so if two share an id the last one is returned; gives false and null
		/// when none match.
		/// </summary>
		public bool GetSortMessageStore(uint storeId, out SortMessageStore sortMessageStore) {
			sortMessageStore = null;
			for (int i = 0; i < m_sortMsgStores.Count; i++) {
				if (m_sortMsgStores[i].Id == storeId) {
					sortMessageStore = m_sortMsgStores[i];
				}
			}
			return (sortMessageStore != null);
		}
		/// <summary>
		/// Folder paths compare exactly, and the first match wins.
		/// </summary>
		public bool GetSortFolder(uint storeId, string folderPath, out SortFolder sortFolder)
		{
			sortFolder = null;

			SortMessageStore sortStore = null;
			if (GetSortMessageStore(storeId, out sortStore)) {
				for (int j = 0; j < sortStore.Folders.Count && sortFolder == null; j++) {
					if (sortStore.Folders[j].Path == folderPath) { sortFolder = sortStore.Folders[j]; }
				}
			}

			return (sortFolder != null);
		}

		/// <summary>
		/// Always returns true; a new profile stays new and a saved one becomes modified.
		/// </summary>
		public bool Rename(string domainName)
		{
			bool ret = true;

			m_name = domainName;
			SetModified();

			return ret;
		}

	}

	public class DomainProfiles : List<DomainProfile>
	{
		public DomainProfiles() {
		}

		public void Save() {
			foreach (DomainProfile domain in this) {
				domain.Save();
			}
		}

		/// <summary>
		/// Appends to the list without clearing it first.
		/// </summary>
		public void Load() {
			Microsoft.Win32.RegistryKey databaseKey = null;
			RegConfig.OpenDatabaseKey(out databaseKey, "Domains", true);

			if (databaseKey != null) {
				string[] subkeys = databaseKey.GetSubKeyNames();
				foreach (string subkey in subkeys) {
					DomainProfile domain = new DomainProfile();
					if (domain.Load(ref databaseKey, subkey)) {
						this.Add(domain);
					}
				}
				databaseKey.Close();
			}
		}
	}

}
