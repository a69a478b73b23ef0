/*
 * Drives a six-page wizard dialog. The constructor builds six step objects, hands each of them the
 * designer controls it manages, and starts on step 1. Next and Back first let the current step
 * veto the move, then switch m_currentStep to that step's NextPage or PrevPage and select its tab
 * index with m_internalChange set, so tabCtrl_Selecting lets the switch through. tabCtrl_Selected
 * then refreshes the buttons and prepares the new step. Two BackgroundWorkers list store folders
 * and analyze emails off the UI thread, and they report their results to m_step4.
 */
using System;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.ComponentModel;

namespace YourAssistant4Outlook
{
   public partial class DlgEmailAnalyzer : Form
   {
      /// <summary>
      /// Chooses which caption SetNextButton puts on btnNext.
      /// </summary>
      public enum NextButtonType
      {
         Next = 1,
         Finish = 2,
      }

      public EAStep1        m_step1;
      public EAStep2        m_step2;
      public EAStep3        m_step3;
      public EAStep4        m_step4;
      public EAStep5        m_step5;
      public EAStep6        m_step6;

      /// <summary>
      /// tabCtrl_Selecting clears this after one accepted switch, so each Next or Back click
      /// authorizes exactly one SelectTab call.
      /// </summary>
      public bool           m_internalChange;    //set while the wizard itself switches the tab, so that manual tab changes can be rejected

      /// <summary>
      /// Its CanCancel, CanMoveNext and CanMoveBack decide the button states; only the Next and
      /// Back handlers replace it.
      /// </summary>
      private EAGenericStep m_currentStep;

       public DlgEmailAnalyzer()
       {
           InitializeComponent();

           m_internalChange = false;

           m_step1 = new EAStep1(this);
           m_step2 = new EAStep2(this);
           m_step3 = new EAStep3(this);
           m_step4 = new EAStep4(this);
           m_step5 = new EAStep5(this);
           m_step6 = new EAStep6(this);

           // The steps work on the designer's controls instead of creating their own, so these
           // assignments must come after InitializeComponent.
           m_step1.m_treeView = tvMsgStores;

           m_step2.m_rbByNames       = rbByNames;
           m_step2.m_rbByEmailAddr   = rbByEmailAddr;
           m_step2.m_cbAddNew        = cbAddNew;
           m_step2.m_cbUpdateExisting= cbUpdateExisting;
           m_step2.m_cbReorderOnly   = cbReorderOnly;
           m_step2.m_cbResetDomain   = cbResetDomain;

           m_step3.m_tvSelDefaults = tvSelDefaults;

           m_step4.m_tvStoreFolders               = tvStoreFolders;
           m_step4.m_lbMessageStoreName           = lbMessageStoreName;
           m_step4.m_pbProgress                   = pbProgress;
           m_step4.m_workerGetStoreFolders        = workerGetStoreFolders;
           m_step4.m_workerAnalyzeEmails          = workerAnalyzeEmails;
           m_step4.m_lbText4                      = lbText4;
           m_step4.m_lbText5                      = lbText5;
           m_step4.m_lbText6                      = lbText6;
           m_step4.m_pbProgressFolder             = pbProgressFolder;
           m_step4.m_lbPath                       = lbPath;

           m_step5.m_ncThrowFolders               = ncThrowFolders;
           m_step5.m_ncThrowSenders               = ncThrowSenders;
           m_step5.m_cbApplyOnNew                 = cbApplyOnNew;
           m_step5.m_cbRemoveDomains              = cbRemoveDomains;
           m_step5.m_cbRemoveUnused               = cbRemoveUnused;

           m_step6.m_tbStatistics                 = tbStatistics;

           // The designer sets tab 0 before it attaches tabCtrl_Selected, so step 1 is prepared
           // here by hand.
           m_currentStep = m_step1;
           m_step1.OnBeforeShow();
           UpdateControls();
        }

      public void UpdateControls()
        {
            btnCancel.Enabled = m_currentStep.CanCancel;
            btnNext.Enabled = m_currentStep.CanMoveNext;
            btnBack.Enabled = m_currentStep.CanMoveBack;
        }

      public void SetNextButton(NextButtonType type)
        {
            // Two separate checks; any other enum value leaves the caption unchanged.
            if (type == NextButtonType.Next)
                btnNext.Text = ResourceString.Get("TEXT_114");
            if (type == NextButtonType.Finish)
                btnNext.Text = ResourceString.Get("TEXT_115");
        }

        ////////////////// Generic event handlers

        private void tabCtrl_Selected(object sender, TabControlEventArgs e)
        {
            // m_currentStep already refers to the new step here, because the Next and Back
            // handlers assign it before calling SelectTab.
            UpdateControls();
            m_currentStep.OnBeforeShow();
        }

        private void tvMsgStores_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Cancelling every selection means the store list responds only to its checkboxes, and
            // AfterCheck refreshes the buttons.
            e.Cancel = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            //restores original rules
            Globals.ThisAddIn.Db.Reload();
            this.Close();
        }

        private void tabCtrl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (!m_internalChange)          //do not let the user change it manually
            {
                e.Cancel = true;
                return;
            }
            // Resetting the flag here means that a later click on a tab header is rejected again.
            m_internalChange = false;
        }

        /// <summary>
        /// Lets code outside this form advance the wizard with the same veto and CanMoveNext checks
        /// as a real click.
        /// </summary>
        public void btnNextClick()
        {
            btnNext_Click(btnNext, new EventArgs());
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // OnBeforeMoveNext runs first and can stop the move; CanMoveNext is read only after it
            // has run.
            if (m_currentStep.OnBeforeMoveNext())
            {
                if (m_currentStep.CanMoveNext)
                {
                    m_internalChange = true;
                    // The index is read before m_currentStep is replaced, because NextStepNo
                    // belongs to the step being left.
                    int newIdx = m_currentStep.NextStepNo;
                    m_currentStep = m_currentStep.NextPage;
                    this.tabCtrl.SelectTab(newIdx);
                }
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            if (m_currentStep.OnBeforeMoveBack())
            {
                if (m_currentStep.CanMoveBack)
                {
                    m_internalChange = true;
                    int newIdx = m_currentStep.PrevStepNo;
                    m_currentStep = m_currentStep.PrevPage;
                    this.tabCtrl.SelectTab(newIdx);
                }
            }
        }

        private void tvMsgStores_AfterCheck(object sender, TreeViewEventArgs e)
        {
            UpdateControls();
        }

        private void workerGetStoreFolders_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread; m_step4 handles the result through RunWorkerCompleted on
            // the UI thread.
            WorkerParam wp = e.Argument as WorkerParam;
            Globals.ThisAddIn.GetStoreFolders(wp.m_msgStore);
        }

        private void workerGetStoreFolders_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_step4.OnGetStoreFoldersCompleted(e);
        }

      private void workerAnalyzeEmails_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerParam param = e.Argument as WorkerParam;
            BackgroundWorker worker = sender as BackgroundWorker;
            // m_env is passed by ref, so AnalyzeEmails can replace it inside the same WorkerParam
            // the caller supplied; the worker is passed along so the analysis can report progress.
            Globals.ThisAddIn.AnalyzeEmails(param.m_msgStore, ref param.m_env, worker);
        }

        private void workerAnalyzeEmails_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_step4.OnAnalyzeEmailsCompleted(e);
        }

        private void workerAnalyzeEmails_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The cast uses as, so any other payload reaches OnProgressChanged as null.
            WorkerProgressStruct userState = e.UserState as WorkerProgressStruct;
            m_step4.OnProgressChanged(userState);
        }

      private void cbUpdateExisting_CheckedChanged(object sender, EventArgs e)
      {
         // The option logic lives in m_step2; this handler only forwards the change.
         m_step2.UpdateExistingOptionChanged();
      }

      private void cbReorderOnly_CheckedChanged(object sender, EventArgs e)
      {
         m_step2.ReorderOnlyOptionChanged();
      }

      private void DlgEmailAnalyzer_Load(object sender, EventArgs e)
      {

      }
  }
}
