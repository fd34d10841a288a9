/*
 * Builds the meeting pane that lists the user's default address first, then each SMTP proxy
 * address that differs from it, and passes every selection to AddinModule.AssignUserProperty
 * together with the form's inspector.
 */
using System;
using System.Windows.Forms;

namespace MeetOnBehalf
{
    public class ADXOlForm2 : AddinExpress.OL.ADXOlForm
    {
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.ComboBox comboBoxFrom;

        public ADXOlForm2()
        {
            InitializeComponent();

            AddinModule addinModule = AddinModule.CurrentInstance;
            this.comboBoxFrom.Items.Add(addinModule.sDefaultAddress);
            if (addinModule.sProxyAddressesArr != null)
            {
                // The prefix test ignores case, so both the SMTP: primary and the smtp: aliases
                // are taken.
                foreach (string sProxyAddress in addinModule.sProxyAddressesArr)
                {
                    //SMTP: - primary address, smtp: - alias; X500: and other types are no From address
                    if (sProxyAddress.StartsWith("SMTP:", StringComparison.OrdinalIgnoreCase))
                    {
                        string sAddress = sProxyAddress.Substring(5);
                        // Compared without case, so a primary proxy equal to the default is not
                        // listed twice.
                        if (string.Compare(sAddress, addinModule.sDefaultAddress, true) != 0)
                            this.comboBoxFrom.Items.Add(sAddress);
                    }
                }
            }
            // This raises SelectedIndexChanged while InspectorObj is still null.
            this.comboBoxFrom.SelectedIndex = 0;
        }

        private void comboBoxFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            AddinModule.CurrentInstance.AssignUserProperty(this.comboBoxFrom.SelectedItem as string, this.InspectorObj);
        }

        private void InitializeComponent()
        {
            this.labelFrom = new System.Windows.Forms.Label();
            this.comboBoxFrom = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelFrom
            // 
            this.labelFrom.Location = new System.Drawing.Point(8, 8);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(240, 16);
            this.labelFrom.Text = "Send the meeting request as:";
            // 
            // comboBoxFrom
            // 
            this.comboBoxFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFrom.Location = new System.Drawing.Point(8, 28);
            this.comboBoxFrom.Name = "comboBoxFrom";
            this.comboBoxFrom.Size = new System.Drawing.Size(240, 21);
            this.comboBoxFrom.SelectedIndexChanged += new System.EventHandler(this.comboBoxFrom_SelectedIndexChanged);
            // 
            // ADXOlForm2
            // 
            this.ClientSize = new System.Drawing.Size(256, 360);
            this.Controls.Add(this.comboBoxFrom);
            this.Controls.Add(this.labelFrom);
            this.Name = "ADXOlForm2";
            this.Text = "MeetOnBehalf";
            this.ResumeLayout(false);
        }
    }
}
