/*
 * Shows a checkable list of the MAPI namespace's Outlook categories, each with a 16x16 color
 * swatch. Callers set CheckedCategories before showing it to pre-check rows, then read Canceled
 * and CheckedCategories after it closes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace YourAssistant4Outlook
{
	public partial class SelectCategoryDlg : Form
	{
		/// <summary>
		/// Names to pre-check on load; on OK it is replaced by the checked names, or null when none
		/// are checked.
		/// </summary>
		private string[] m_checkedCategories;
		public string[] CheckedCategories
		{
			get { return m_checkedCategories; }
			set { m_checkedCategories = value; }
		}

		/// <summary>
		/// Only the Cancel button sets this true, so a fresh dialog closed from its title bar reads
		/// as not canceled.
		/// </summary>
		private bool m_canceled;
		public bool Canceled
		{
			get { return m_canceled; }
		}

		/// <summary>
		/// One swatch per category, keyed by category name so each row can refer to it through
		/// ImageKey.
		/// </summary>
		private ImageList m_imageList;

		public SelectCategoryDlg()
		{
			InitializeComponent();

			// Create image list
			m_imageList = new ImageList();
			m_imageList.ColorDepth = ColorDepth.Depth32Bit;
			m_imageList.ImageSize = new Size(16, 16);

			m_canceled = false;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			m_canceled = true;
			Close();
		}

		/// <summary>
		/// Counts first to size the array exactly, then fills it. For example, 2 of 5 rows checked
		/// gives a 2-element array; with none checked, the second pass never indexes the null
		/// array.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			int iCheckedCount = 0;
			foreach (ListViewItem item in lvCategories.Items)
			{
				if (item.Checked)
				{
					++iCheckedCount;
				}
			}

			if (iCheckedCount > 0)
			{
				m_checkedCategories = new string[iCheckedCount];
			}
			else
			{
				m_checkedCategories = null;
			}

			iCheckedCount = 0;
			foreach (ListViewItem item in lvCategories.Items)
			{
				if (item.Checked)
				{
					m_checkedCategories[iCheckedCount++] = item.SubItems[1].Text;
				}
			}

			m_canceled = false;
			Close();
		}

		private void SelectCategoryDlg_Load(object sender, EventArgs e)
		{
			lvCategories.Items.Clear();
			lvCategories.SmallImageList = m_imageList;

			// Get category bitmaps and names
			Outlook.NameSpace ns = Globals.ThisAddIn.Application.GetNamespace("MAPI");
			foreach (Outlook.Category item in ns.Categories)
			{
				ListViewItem li = new ListViewItem();
				Bitmap bitmap = new Bitmap(16, 16);

				Graphics g = Graphics.FromImage(bitmap);
				// Colors arrive as OLE values and are converted. The border sits in a one-pixel
				// margin, and the gradient fills inside it.
				g.DrawRectangle(new Pen(ColorTranslator.FromOle((int)item.CategoryBorderColor)), 1, 1, 14, 14);

				Brush brush = new LinearGradientBrush(new Rectangle(1, 1, 14, 14),
						ColorTranslator.FromOle((int)item.CategoryGradientTopColor),
						ColorTranslator.FromOle((int)item.CategoryGradientBottomColor), 2.0F);

				g.FillRectangle(brush, 2, 2, 13, 13);

				m_imageList.Images.Add(item.Name, bitmap);

				li.ImageKey = item.Name;
				// The name goes in the second column, which btnOK_Click reads back through
				// SubItems[1]. Matching against CheckedCategories is exact and case-sensitive.
				li.SubItems.Add(item.Name);
				if (m_checkedCategories != null)
				{
					foreach (string category in m_checkedCategories)
					{
						if (category == item.Name)
						{
							li.Checked = true;
						}
					}
				}
				lvCategories.Items.Add(li);
			}

			EnableOKButton();
		}

		private void EnableOKButton()
		{
			int iCheckedCount = 0;
			foreach (ListViewItem item in lvCategories.Items)
			{
				if (item.Checked)
				{
					++iCheckedCount;
				}
			}

			// Mail can now be un-categorized
			btnOK.Enabled = true;
		}

		private void lvCategories_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			EnableOKButton();
		}
	}
}
