/*
 * Defines the base for the steps of the DlgEmailAnalyzer wizard: each step keeps its parent dialog
 * and overrides only the hooks and properties it needs. By default every hook returns false, all
 * three step numbers are 0, moving back, moving next and cancelling are allowed, and NextPage and
 * PrevPage both return the step itself.
 */
using System.Windows.Forms;

namespace YourAssistant4Outlook
{
    public class EAGenericStep
    {
        /// <summary>
        /// Set once by the constructor; derived steps use it to reach sibling steps and the shared
        /// statistics, as EAStep5 and EAStep6 do.
        /// </summary>
        protected DlgEmailAnalyzer m_parent;

        public EAGenericStep(DlgEmailAnalyzer parent)
        {
            m_parent=parent;
        }

        public virtual bool OnBeforeShow()
        {
            return false;
        }

        public virtual bool OnBeforeAction()
        {
                return false;
        }

        public virtual bool OnAction()
        {
                return false;
        }

        public virtual bool OnAfterAction()
        {
            return false;
        }

        public virtual bool OnBeforeMoveBack()
        {
                return false;
        }

        public virtual bool OnBeforeMoveNext()
        {
                return false;
        }

        public virtual bool OnCancel()
        {
                return false;
        }

        public virtual int StepNo
        {
            get
            {
                return 0;
            }
        }

        public virtual int NextStepNo
        {
            get
            {
                return 0;
            }
        }

        public virtual int PrevStepNo
        {
            get
            {
                return 0;
            }
        }

        public virtual bool CanMoveBack
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanMoveNext
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanCancel
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returning this means a step that does not override NextPage or PrevPage links only to
        /// itself.
        /// </summary>
        public virtual EAGenericStep NextPage
        {
            get
            {
                return this;
            }
        }

        public virtual EAGenericStep PrevPage
        {
            get
            {
                return this;
            }
        }
    }
}
