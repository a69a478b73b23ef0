/*
 * First page of the email analyzer wizard: it lists the message stores from Globals.ThisAddIn as
 * checkable nodes and restores each check state from the "Page1" registry settings. On moving
 * next, it writes every check state back and sets IsSelected on the matching entries of m_stores,
 * which later steps can read. Next is enabled only while at least one store is checked.
 */
using System;
using System.Windows.Forms;

namespace YourAssistant4Outlook
{
    public class EAStep1 : EAGenericStep
    {
        public EAStep1(DlgEmailAnalyzer parent) : base(parent)
        {
        }

        public override bool OnBeforeShow()
        {
            m_stores = Globals.ThisAddIn.GetStores();
            m_treeView.Nodes.Clear();
            // Each store becomes one top-level node whose Name holds the store id as text;
            // OnBeforeMoveNext uses that Name to find the store again.
            foreach (YourAssistant4Outlook.Senders_Db.MessageStoreInfo store in m_stores)
            {
                TreeNode node = new TreeNode();
                node.Text = store.Name;
                node.Name = store.Id.ToString();
                // Image 0 marks stores of any Exchange type, image 1 those reported as
                // olNotExchange.
                if (store.Type != Microsoft.Office.Interop.Outlook.OlExchangeStoreType.olNotExchange)
                {
                    node.ImageIndex = node.SelectedImageIndex = 0;
                }
                else
                {
                    node.ImageIndex = node.SelectedImageIndex = 1;
                }

                bool isChecked = false;
                // The check state is restored only when the registry holds a value for this store
                // id; otherwise the node stays unchecked.
                if (RegConfig.GetAnalyzerProperty("Page1", store.Id.ToString(), ref isChecked) == true)
                {
                    node.Checked = isChecked;
                }

                m_treeView.Nodes.Add(node);

            }
            return false;
        }

        public override bool OnBeforeMoveNext()
        {
            bool bChecked;
            foreach (TreeNode node in m_treeView.Nodes)
            {
                bChecked = node.Checked;

                RegConfig.SaveAnalyzerProperty("Page1", node.Name, bChecked);

                // Every store whose id text equals the node's Name takes the check state.
                foreach (YourAssistant4Outlook.Senders_Db.MessageStoreInfo store in m_stores)
                {
                    if (store.Id.ToString() == node.Name)
                    {
                        store.IsSelected = bChecked;
                    }
                }
            }
            return true;
        }

        public YourAssistant4Outlook.Senders_Db.MessageStores m_stores;
        public TreeView m_treeView;

        #region properties
        public override int StepNo
        {
            get { return 0; }
        }

        public override int NextStepNo
        {
            get { return 1; }
        }

        public override bool CanMoveBack
        {
            get { return false; }
        }

        public override bool CanMoveNext
        {
            get 
            {
                bool bEnable = false;
                foreach (TreeNode node in m_treeView.Nodes)
                {
                    // A logical OR over all nodes: one checked store enables Next, and an empty
                    // tree leaves it disabled.
                    bEnable |= node.Checked;
                }
                return bEnable;
            }
        }
        public override EAGenericStep NextPage
        {
            get { return m_parent.m_step2;}
        }

        public override EAGenericStep PrevPage
        {
            get { return m_parent.m_step1; }
        }
        #endregion
    }
}
