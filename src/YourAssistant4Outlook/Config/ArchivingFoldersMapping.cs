/*
 * Keeps one mapping from folder paths in a sorting store to folder paths in an archiving store,
 * and persists each mapping in the registry under the DefaultArchivingMappings configuration key.
 * Status follows a small lifecycle: SetNew marks a mapping new, Load marks it saved, Add and
 * Remove turn saved into modified, and SetDeleted makes it cancelled or deleted. Save always
 * removes the mapping's subkey first and rewrites it only while the mapping is Valid, so saving a
 * deleted mapping erases it. ArchivingFoldersMappings loads one mapping per subkey and saves each
 * of its items in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

using YourAssistant4Outlook.Senders_Db;  // DbEntityStatus

namespace YourAssistant4Outlook.Config {
	/// <summary>
	/// Binds a receiving folder (from where emails are sorted) and an archiving folder (into where emails
	/// are archived) and includes the mapping between the folders, relating from sender to archive.
	/// </summary>
	public class ArchivingFoldersMapping
	{
		private uint							m_sortStoreId;
		private uint							m_archivingStoreId;
		private MappingType						m_type;
		private DbEntityStatus					m_status;
		/// <summary>
		/// Built with no comparer, so sorting paths match case-sensitively.
		/// </summary>
		private Dictionary<string, string>		m_map;

		/// <summary>
		/// These setters do not change the status. Changing an id also changes the subkey name Save
		/// writes to, and Save removes only the subkey named by the current ids.
		/// </summary>
		public UInt32					SortStoreId			{ get { return m_sortStoreId; }		set { m_sortStoreId = value; } }
		public UInt32 					ArchivingStoreId	{ get { return m_archivingStoreId; }set { m_archivingStoreId = value; } }
		public MappingType				Type				{ get { return m_type; }			set { m_type = value; } }
		public DbEntityStatus 			Status 				{ get { return m_status; } }

		public bool						Valid				{ get { return m_status != DbEntityStatus.esUnknown && m_status != DbEntityStatus.esCancelled && m_status != DbEntityStatus.esDeleted; } }

		/// <summary>
		/// Changes made directly on this dictionary skip SetModified, unlike Add and Remove.
		/// </summary>
		public Dictionary<string, string> Map				{ get { return m_map; } }


		/// <summary>
		/// Starts with status unknown, so the mapping is not Valid until SetNew or Load runs.
		/// </summary>
		public ArchivingFoldersMapping() {
			m_sortStoreId = 0;
			m_archivingStoreId = 0;
			m_type = MappingType.None;
			m_status = DbEntityStatus.esUnknown;
			m_map = new Dictionary<string,string>();
		}

		public void SetNew(uint sortStoreId, uint archivingStoreId, MappingType type) {
			m_sortStoreId = sortStoreId;
			m_archivingStoreId = archivingStoreId;
			m_type = type;
			m_status = DbEntityStatus.esNew;
		}

		/// <summary>
		/// Only a saved mapping becomes modified; a new one stays new and is still written in full
		/// on the next Save.
		/// </summary>
		public void SetModified() {
			if ((m_status == DbEntityStatus.esSaved) ) {
				m_status = DbEntityStatus.esModified;
			}
		}
		/// <summary>
		/// A new mapping becomes cancelled and any other becomes deleted; both make Valid false, so
		/// the next Save removes its subkey and writes nothing.
		/// </summary>
		public void SetDeleted() {
			if (m_status == DbEntityStatus.esNew) {
				m_status = DbEntityStatus.esCancelled;
			} else {
				m_status = DbEntityStatus.esDeleted;
			}
		}

		/// <summary>
		/// Adding the same pair again changes nothing and keeps the status; a new key or a
		/// different value marks a saved mapping modified.
		/// </summary>
		public void Add(string sortStorePath, string archivingStorePath)
		{
			string valueExisting = null;
			if (m_map.TryGetValue(sortStorePath, out valueExisting))
			{
				if (valueExisting != archivingStorePath)
				{
					// once again to ensure that the key exists in the same case as before
					m_map.Remove(sortStorePath);
					m_map.Add(sortStorePath, archivingStorePath);
					this.SetModified();
				}
			}
			else
			{
				m_map.Add(sortStorePath, archivingStorePath);
				this.SetModified();
			}
		}
		/// <summary>
		/// A missing key is ignored and leaves the status unchanged.
		/// </summary>
		public void Remove(string sortStorePath)
		{
			string valueExisting = null;
			if (m_map.TryGetValue(sortStorePath, out valueExisting))
			{
				m_map.Remove(sortStorePath);
				this.SetModified();
			}
		}
		/// <summary>
		/// Returns null when the sorting path has no mapping.
		/// </summary>
		public string GetArchivingFolder(string sortStorePath)
		{
			string valueExisting = null;
			if (!m_map.TryGetValue(sortStorePath, out valueExisting))
				valueExisting = null;

			return valueExisting;
		}

		public void Save()
		{
			Microsoft.Win32.RegistryKey databaseMappingsKey = null;
			RegConfig.OpenConfigKey(out databaseMappingsKey, "DefaultArchivingMappings", true);

			if (databaseMappingsKey != null)
			{
				// The subkey name joins both ids, e.g. sort store 3 and archiving store 7 give
				// "3:7".
				string mappingsRegistryId = SortStoreId.ToString() + ":" + this.ArchivingStoreId.ToString();

				Microsoft.Win32.RegistryKey mappingKeyOld = databaseMappingsKey.OpenSubKey(mappingsRegistryId);
				if (mappingKeyOld != null)
				{
					mappingKeyOld.Close();
					// Removing the old subkey first drops rule values that are no longer in the
					// map.
					databaseMappingsKey.DeleteSubKeyTree(mappingsRegistryId);
				}

				if (Valid)
				{
					// The variable now refers to the new child key; the parent key is closed here
					// and the child at the end.
					Microsoft.Win32.RegistryKey mappingKey = databaseMappingsKey.CreateSubKey(mappingsRegistryId);
					databaseMappingsKey.Close();
					databaseMappingsKey = mappingKey;

					databaseMappingsKey.SetValue("SortStoreId", m_sortStoreId, Microsoft.Win32.RegistryValueKind.DWord);
					databaseMappingsKey.SetValue("ArchivingStoreId", m_archivingStoreId, Microsoft.Win32.RegistryValueKind.DWord);
					databaseMappingsKey.SetValue("Type", m_type, Microsoft.Win32.RegistryValueKind.DWord);

					// Rules are numbered from 1 in dictionary enumeration order; each value holds
					// the sorting path, the separator text and the archiving path.
					int i = 1;
					foreach (KeyValuePair<string, string> kv in m_map)
					{
						string ruleId = "rule:" + i.ToString();
						string ruleString = kv.Key + "$\\SEPARATOR\\$" + kv.Value;
						databaseMappingsKey.SetValue(ruleId, ruleString, Microsoft.Win32.RegistryValueKind.String);
						i++;
					}

					// we assume that changes do not occur to this object, so the state has dropped to saved
					m_status = DbEntityStatus.esSaved;
				}

				databaseMappingsKey.Close();
			}
		}
		/// <summary>
		/// Reads one subkey into this mapping and leaves parentKey open for the caller. Returns
		/// false when the subkey is missing, leaving the status as it was.
		/// </summary>
		public bool Load(ref Microsoft.Win32.RegistryKey parentKey, string mappingRegistryId)
		{
			Microsoft.Win32.RegistryKey key;
			bool ret = false;
			string separator = "$\\SEPARATOR\\$";

			if ((key = parentKey.OpenSubKey(mappingRegistryId)) != null) {
				object o;
				if ((o = key.GetValue("SortStoreId")) != null)
					m_sortStoreId = Convert.ToUInt32(o.ToString());
				if ((o = key.GetValue("ArchivingStoreId")) != null)
					m_archivingStoreId = Convert.ToUInt32(o.ToString());
				if ((o = key.GetValue("Type")) != null)
					m_type = (MappingType)Convert.ToUInt32(o.ToString());

				string[] valueNames = key.GetValueNames();
				if (valueNames != null && valueNames.Length > 0)
				{
					foreach (string valueName in valueNames)
					{
						// Any value whose name contains "rule:" is parsed. The split is at the
						// first separator, so only the archiving path can contain the separator
						// text. Values without a separator are skipped, and a repeated sorting
						// path makes Dictionary.Add throw.
						if (valueName.Contains("rule:"))
						{
							string value = key.GetValue(valueName).ToString();
							if (value.Contains(separator))
							{
								int idx = value.IndexOf(separator);
								string keyName = value.Substring(0, idx);
								string valueString = value.Substring(idx + separator.Length);
								m_map.Add(keyName, valueString);
							}
						}
					}
				}
				// Marked saved even when some values were missing.
				m_status = DbEntityStatus.esSaved;
				key.Close();
				ret = true;
			}
			return ret;
		}
	}


	public class ArchivingFoldersMappings : List<ArchivingFoldersMapping>
	{
		public ArchivingFoldersMappings() {
		}

		/// <summary>
		/// Each mapping opens and closes the configuration key on its own.
		/// </summary>
		public void Save() {
			foreach (ArchivingFoldersMapping mapping in this) {
				mapping.Save();
			}
		}

		/// <summary>
		/// Adds to the items already in the list without clearing them, so calling Load twice gives
		/// duplicates.
		/// </summary>
		public void Load() {
			Microsoft.Win32.RegistryKey databaseMappingsKey = null;
			RegConfig.OpenConfigKey(out databaseMappingsKey, "DefaultArchivingMappings", true);

			if (databaseMappingsKey != null) {
				string[] subkeys = databaseMappingsKey.GetSubKeyNames();
				foreach (string subkey in subkeys) {
					ArchivingFoldersMapping mapping = new ArchivingFoldersMapping();
					if (mapping.Load(ref databaseMappingsKey, subkey)) {
						this.Add(mapping);
					}
				}
				databaseMappingsKey.Close();
			}
		}
	}

}
