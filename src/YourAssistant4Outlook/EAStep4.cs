/*
 * Drives one wizard page of the email analyzer that works through every message store selected in
 * step 1, one store at a time. For each store, OnBeforeShow starts a background worker that lists
 * the store's folders, OnGetStoreFoldersCompleted fills a checkable tree from them, and
 * OnBeforeMoveNext copies the checked state back and starts the analysis worker. When analysis
 * ends, OnAnalyzeEmailsCompleted either shows the page again for the next store or sets AllDone
 * and calls the parent's Next handler, which lets the wizard move on to m_step5. OnProgressChanged
 * maps the workers' reports onto the two progress bars and the path label.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Outlook = Microsoft.Office.Interop.Outlook;
using YourAssistant4Outlook.Senders_Db;


namespace YourAssistant4Outlook {
	/// <summary>
	/// Kinds of progress reports the workers send: total folder count for a store, start of a
	/// folder with its item count, and each email handled. setupFolders, as the analysis sends it,
	/// and reportStoreItems are the same message.
	/// </summary>
	public enum WorkerProgressMessage { setupFolders, reportStoreItems = setupFolders, reportFolder, reportNextEmail }
	/// <summary>
	/// OnProgressChanged uses m_value as the new maximum of a progress bar and m_name, split at
	/// backslashes, as the folder path shown.
	/// </summary>
	public class WorkerProgressStruct {
		public WorkerProgressMessage m_message;
		public int m_value;
		public string m_name;
	}


	/// <summary>
	/// Argument passed to both workers: the analyzer environment from step 2 and the store being
	/// worked on.
	/// </summary>
	public class WorkerParam {
		public AnalyzerEnvornment m_env;
		public MessageStoreInfo m_msgStore;
	}

	public class EAStep4 : EAGenericStep {

		/// <summary>
		/// Which folder kinds start checked in the tree; calendar, contacts, tasks, journal and
		/// notes folders always start unchecked.
		/// </summary>
		public class SelectionDefaults {
			public bool m_inbox;
			public bool m_outbox;
			public bool m_deleted;
			public bool m_sent;
			public bool m_drafts;
			public bool m_custom;
		}


		public Label m_lbMessageStoreName;

		public ProgressBar m_pbProgress;
		public TreeView m_tvStoreFolders;

		public BackgroundWorker m_workerGetStoreFolders;
		public BackgroundWorker m_workerAnalyzeEmails;
		public Label m_lbText4;
		public Label m_lbText5;
		public Label m_lbText6;
		public ProgressBar m_pbProgressFolder;
		public Label m_lbPath;

		private MessageStores							m_messageStores;
		/// <summary>
		/// Index into m_messageStores of the store on the page; -1 before the first store and again
		/// after the last one is analyzed.
		/// </summary>
		private int										m_currentStoreIdx;
		/// <summary>
		/// Set when the last store's analysis ends; it makes OnBeforeMoveNext let the move through
		/// and NextPage return m_step5.
		/// </summary>
		private bool 									m_allDone;

		public SelectionDefaults						m_selectionDefault;


		public bool AllDone
		{
			get { return m_allDone; }
		}


		public EAStep4(DlgEmailAnalyzer parent)
			: base(parent) {
				m_selectionDefault = new SelectionDefaults();
		}

		/// <summary>
		/// This runs again for each selected store. The list of selected stores is built when the
		/// step is entered from step 3, and each call moves to the next index; after all stores are
		/// done the index is reset to -1.
		/// </summary>
		public override bool OnBeforeShow() {
			m_allDone = false;
			if (m_messageStores == null) {
				m_messageStores = new MessageStores();
				foreach (MessageStoreInfo storeInfo in m_parent.m_step1.m_stores) {
					if (storeInfo.IsSelected) { m_messageStores.Add(storeInfo); }
				}
				m_currentStoreIdx = -1;
			}
			// Needs at least one selected store. With two stores, the first call moves -1 to 0 and
			// the call after store 0's analysis moves to 1.
			m_currentStoreIdx++;
			m_lbMessageStoreName.Text = m_messageStores[m_currentStoreIdx].Name;

			m_tvStoreFolders.Visible = false;
			m_pbProgress.Visible = true;
			// Stays a marquee until the analysis reports the folder count and switches it to
			// Continuous.
			m_pbProgress.Style = ProgressBarStyle.Marquee;
			m_lbText4.Visible = true;
			m_lbText5.Visible = false;
			m_lbText6.Visible = false;
			m_pbProgressFolder.Visible = false;
			m_lbPath.Visible = false;

			WorkerParam p = new WorkerParam();
			p.m_env = m_parent.m_step2.m_env;
			p.m_msgStore = m_messageStores[m_currentStoreIdx];
			m_workerGetStoreFolders.RunWorkerAsync(p);
			// Pumps messages until the worker reports busy, so UpdateControls below sees it
			// running and CanMoveNext and CanMoveBack return false.
			while (!m_workerGetStoreFolders.IsBusy) {
				Application.DoEvents();
			}

			m_parent.UpdateControls();
			return true;
		}
		/// <summary>
		/// Returns false while stores remain, so the wizard stays on this page; the move goes
		/// through only once m_allDone is set.
		/// </summary>
		public override bool OnBeforeMoveNext() {

			if (m_allDone) {
				return true;
			}

			// The checked state is copied before the tree is hidden and the analysis worker reads
			// the store.
			m_messageStores[m_currentStoreIdx].Folders.AssignCheckedFromTreeView(m_tvStoreFolders);

			m_tvStoreFolders.Visible = false;
			m_pbProgress.Visible = true;
			m_pbProgressFolder.Visible = true;
			m_lbPath.Visible = true;
			m_lbText5.Visible = false;
			m_lbText4.Visible = true;
			m_lbText6.Visible = true;

			WorkerParam p = new WorkerParam();
			p.m_env = m_parent.m_step2.m_env;
			p.m_msgStore = m_messageStores[m_currentStoreIdx];

			m_workerAnalyzeEmails.WorkerReportsProgress = true;
			m_workerAnalyzeEmails.RunWorkerAsync(p);
			while (!m_workerAnalyzeEmails.IsBusy) { Application.DoEvents(); }

			m_parent.UpdateControls();
			return false;
		}
		public override bool OnBeforeMoveBack() {
			// The stores are listed again, from the first one, when the step is shown next.
			m_messageStores = null;
			return true;
		}



		public override int StepNo { get { return 3; } }
		public override int NextStepNo { get { return 4; } }
		public override int PrevStepNo { get { return 2; } }

		public override EAGenericStep NextPage { get { return m_allDone ? (EAGenericStep)m_parent.m_step5 : m_parent.m_step4; } }
		public override EAGenericStep PrevPage { get { return m_parent.m_step3; } }

		public override bool CanMoveNext {
			get {
				// Both moves are blocked while either worker runs.
				if (m_workerGetStoreFolders.IsBusy || m_workerAnalyzeEmails.IsBusy) {
					return false;
				} else {
					return true;
				}
			}
		}
		public override bool CanMoveBack {
			get {
				if (m_workerGetStoreFolders.IsBusy || m_workerAnalyzeEmails.IsBusy) {
					return false;
				} else {
					return true;
				}
			}
		}


		/// <summary>
		/// Rebuilds the tree from scratch from the current store's Folders.
		/// </summary>
		public void OnGetStoreFoldersCompleted(RunWorkerCompletedEventArgs e) {
			m_pbProgress.Visible = false;
			m_tvStoreFolders.Visible = true;
			m_lbText4.Visible = false;
			m_lbText5.Visible = true;

			m_parent.UpdateControls();

			// show folders from current store temporarilly
			m_tvStoreFolders.Nodes.Clear();

			foreach (StoreFolderInfo folder in m_messageStores[m_currentStoreIdx].Folders) {
				AddStoreFolderNode(m_tvStoreFolders.Nodes, folder);
			}

			// Runs after all nodes are added and orders siblings at every level.
			m_tvStoreFolders.Sort();
		}
		/// <summary>
		/// Adds one node and recurses into subfolders, so the tree mirrors the folder hierarchy;
		/// Name holds the folder path and Text the display name. Image indices 1 to 10 mark the
		/// special folder kinds, and 0 marks any other folder, which takes the custom check
		/// default.
		/// </summary>
		private void AddStoreFolderNode(TreeNodeCollection parent, StoreFolderInfo folder)
		{
			TreeNode node = new TreeNode();
			node.Text = folder.Name;
			node.Name = folder.Path;

			switch (folder.Type) {
				case StoreFolderType.mftInbox: node.Checked = m_selectionDefault.m_inbox; node.SelectedImageIndex = node.ImageIndex = 1; break;
				case StoreFolderType.mftOutbox: node.Checked = m_selectionDefault.m_outbox; node.SelectedImageIndex = node.ImageIndex = 2; break;
				case StoreFolderType.mftDeleted: node.Checked = m_selectionDefault.m_deleted; node.SelectedImageIndex = node.ImageIndex = 3; break;
				case StoreFolderType.mftSent: node.Checked = m_selectionDefault.m_sent; node.SelectedImageIndex = node.ImageIndex = 4; break;
				case StoreFolderType.mftDrafts: node.Checked = m_selectionDefault.m_drafts; node.SelectedImageIndex = node.ImageIndex = 5; break;
				case StoreFolderType.mftCalendar: node.SelectedImageIndex = node.ImageIndex = 6; break;
				case StoreFolderType.mftContacts: node.SelectedImageIndex = node.ImageIndex = 7; break;
				case StoreFolderType.mftTasks: node.SelectedImageIndex = node.ImageIndex = 8; break;
				case StoreFolderType.mftJournal: node.SelectedImageIndex = node.ImageIndex = 9; break;
				case StoreFolderType.mftNotes: node.SelectedImageIndex = node.ImageIndex = 10; break;
				default: node.Checked = m_selectionDefault.m_custom; node.ImageIndex = node.SelectedImageIndex = 0; break;
			}

			parent.Add(node);

			if (folder.Folders != null) {
				foreach (StoreFolderInfo subfolder in folder.Folders) {
					AddStoreFolderNode(node.Nodes, subfolder);
				}
			}
		}

		public void OnAnalyzeEmailsCompleted(RunWorkerCompletedEventArgs e) {

			// With two stores: after store 0, 0+1 >= 2 is false and the page is shown again for
			// store 1; after store 1, 1+1 >= 2 is true, so the index resets to -1 and Next is
			// triggered with m_allDone set.
			if (m_currentStoreIdx + 1 >= m_messageStores.Count) {
				m_allDone = true;
				m_currentStoreIdx = -1;
				m_parent.btnNextClick();
			} else {
				OnBeforeShow();
			}

		}

		/// <summary>
		/// The overall bar counts folders in the store and the folder bar counts emails in the
		/// current folder.
		/// </summary>
		public void OnProgressChanged(WorkerProgressStruct report)
		{
			switch (report.m_message) {
				// Also matches setupFolders, which has the same value.
				case WorkerProgressMessage.reportStoreItems:
					m_pbProgress.Minimum = 0;
					m_pbProgress.Maximum = report.m_value;
					m_pbProgress.Step = 1;
					m_pbProgress.Value = 0;
					m_pbProgress.Style = ProgressBarStyle.Continuous;
					break;

				case WorkerProgressMessage.reportFolder:
					// e.g. Inbox\Projects is shown as Inbox >> Projects.
					string path = report.m_name.Replace("\\", " >> ");
					m_lbPath.Text = path;
					m_pbProgressFolder.Minimum = 0;
					m_pbProgressFolder.Maximum = report.m_value;
					m_pbProgressFolder.Step = 1;
					m_pbProgressFolder.Value = 0;
					m_pbProgressFolder.Style = ProgressBarStyle.Continuous;
					// Each folder start advances the overall bar by one step.
					m_pbProgress.PerformStep();
					break;

				case WorkerProgressMessage.reportNextEmail:
					m_pbProgressFolder.PerformStep();
					break;

				default:
					break;
			}
		}




	}
}
