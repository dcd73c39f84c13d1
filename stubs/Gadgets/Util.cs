// Stand-in for the maker's UI helper library PrinoVex.Gadgets, which can't be had here: alerts,
// the about box, the licence check (no key can be had, so this is always the demo version),
// an activation dialog whose licence server always refuses, and component registration.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.Gadgets
{
    public enum Choice { OK, YESNO }

    public enum IconType { QUESTION, INFORMATION, ERROR }

    public static class Util
    {
        /// <summary>
        /// A message box titled with the product; returns the user's answer.
        /// </summary>
        public static DialogResult ShowAlert(string company, string product, string message, Choice choice, IconType icon)
        {
            MessageBoxIcon boxIcon = icon == IconType.QUESTION ? MessageBoxIcon.Question : icon == IconType.ERROR ? MessageBoxIcon.Error : MessageBoxIcon.Information;
            return MessageBox.Show(message, product, choice == Choice.YESNO ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, boxIcon);
        }

        /// <summary>
        /// No licence key can be made or had, so the product always runs as the demo version.
        /// </summary>
        public static bool IsFullVersion()
        {
            return false;
        }

        /// <summary>
        /// Takes a key; the licence server it stands in for refuses every key.
        /// </summary>
        public static void ActivateProduct(string company, string product)
        {
            using (Form form = new Form())
            {
                TextBox key = new TextBox { Location = new Point(12, 32), Width = 300 };
                Button activate = new Button { Text = "Activate", Location = new Point(156, 64) };
                Button cancel = new Button { Text = "Cancel", Location = new Point(237, 64), DialogResult = DialogResult.Cancel };
                activate.Click += delegate { ShowAlert(company, product, "The activation key was refused.", Choice.OK, IconType.ERROR); };
                form.Controls.AddRange(new Control[] { new Label { Text = "Activation key :", Location = new Point(12, 9), AutoSize = true }, key, activate, cancel });
                form.Text = "Activate " + product;
                form.ClientSize = new Size(324, 99);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.AcceptButton = activate;
                form.CancelButton = cancel;
                form.ShowDialog();
            }
        }

        public static void ShowAboutUs(string company, string product, string version, string website)
        {
            MessageBox.Show(product + " " + version + Environment.NewLine + company + Environment.NewLine + website, "About " + product);
        }

        /// <summary>
        /// There is no COM here: the stand-in mail component needs no registration.
        /// </summary>
        public static void RegisterOutlookComponent(string company, string product)
        {
            ShowAlert(company, product, "The stand-in mail component needs no registration.", Choice.OK, IconType.INFORMATION);
        }
    }
}
