using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Drawing2D;

namespace QUARENOR.SplitPST
{
    /// <summary>
    /// This class represents a user control that can be docked in any form.
    /// It contains two combo boxes that let the user pick a start year and
    /// an end year. The end year is preselected with the present year.
    /// </summary>
    public partial class SelectYear : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The start year defaults to the first item (1990). The end year is the present year,
        /// found by scanning from the last item down. The loop stops at index 1, so index 0 is
        /// never tested. If the present year is not listed, for example any year after 2015, the
        /// last item is chosen. In 2013, index 23 is selected.
        /// </summary>
        public SelectYear()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            cbxMinYear.SelectedIndex = 0;
            try
            {
                Application.DoEvents();
                string presentYear = System.DateTime.Now.ToString("yyyy");
                bool yearFound = false;
                for (int i = 1; i < cbxMaxYear.Items.Count; i++)
                {
                    cbxMaxYear.SelectedIndex = (cbxMaxYear.Items.Count - i);
                    if (cbxMaxYear.SelectedItem.ToString() == presentYear)
                    {
                        yearFound = true;
                        break;
                    }
                }
                if (!yearFound)
                {
                    cbxMaxYear.SelectedIndex = cbxMaxYear.Items.Count - 1;
                }
                Application.DoEvents();
                cbxMaxYear.SelectedItem = cbxMaxYear.Items[cbxMaxYear.SelectedIndex];
                cbxMaxYear.SelectedText = cbxMaxYear.SelectedItem.ToString();
            }
            catch (Exception)
            {

                throw;
            }
        }

        private void lblFrom_Click(object sender, EventArgs e)
        {

        }
    }
}
