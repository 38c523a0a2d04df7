/*
 * Modal dialog that collects a memory write: a bank, a word offset from 0 to 31, and a hex value
 * string. Its properties read and write the controls directly, with the bank list order standing
 * for MemoryType's values. OK returns DialogResult.OK, while Cancel and Escape return Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AT288Lib.Net;

namespace AT288Demo.Net.Dialog
{
    public class WriteMemoryDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private Button btnOK;
        private ComboBox cbOffset;
        private Label lblOffset;
        private ComboBox cbBank;
        private Label lblBank;
        private TextBox txtValue;
        private Label lblValue;

        public WriteMemoryDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// With no selection the getter casts -1, and the setter throws for any value the four-item
        /// list has no index for.
        /// </summary>
        public MemoryType Bank
        {
            set
            {
                this.cbBank.SelectedIndex = (int)value;
            }
            get
            {
                return (MemoryType)this.cbBank.SelectedIndex;
            }
        }

        /// <summary>
        /// Offset and list index are the same number, because item n reads "n word".
        /// </summary>
        public int Offset
        {
            set
            {
                this.cbOffset.SelectedIndex = value;
            }
            get
            {
                return this.cbOffset.SelectedIndex;
            }
        }

        public String Value
        {
            set
            {
                this.txtValue.Text = value;
            }
            get
            {
                return this.txtValue.Text;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Only control keys, digits and A to F get through, with lowercase letters raised to
        /// uppercase. So 'a' becomes 'A', while a space or 'x' is dropped.
        /// </summary>
        private void txtValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar))
            {
                return;
            }
            else if (Char.IsDigit(e.KeyChar))
            {
                return;
            }
            else if (Char.IsLetter(e.KeyChar))
            {
                if (Char.IsLower(e.KeyChar))
                {
                    e.KeyChar = Char.ToUpper(e.KeyChar);
                }

                if (e.KeyChar == 'A' || e.KeyChar == 'a' ||
                    e.KeyChar == 'B' || e.KeyChar == 'b' ||
                    e.KeyChar == 'C' || e.KeyChar == 'c' ||
                    e.KeyChar == 'D' || e.KeyChar == 'd' ||
                    e.KeyChar == 'E' || e.KeyChar == 'e' ||
                    e.KeyChar == 'F' || e.KeyChar == 'f')
                {
                    return;
                }
            }

            e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.cbOffset = new ComboBox();
            this.lblOffset = new Label();
            this.cbBank = new ComboBox();
            this.lblBank = new Label();
            this.txtValue = new TextBox();
            this.lblValue = new Label();
            this.SuspendLayout();

            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(222, 91);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            // btnOK
            this.btnOK.Location = new Point(141, 91);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            // cbOffset
            this.cbOffset.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOffset.FormattingEnabled = true;
            this.cbOffset.Items.AddRange(new object[] {
            "0 word",
            "1 word",
            "2 word",
            "3 word",
            "4 word",
            "5 word",
            "6 word",
            "7 word",
            "8 word",
            "9 word",
            "10 word",
            "11 word",
            "12 word",
            "13 word",
            "14 word",
            "15 word",
            "16 word",
            "17 word",
            "18 word",
            "19 word",
            "20 word",
            "21 word",
            "22 word",
            "23 word",
            "24 word",
            "25 word",
            "26 word",
            "27 word",
            "28 word",
            "29 word",
            "30 word",
            "31 word"});
            this.cbOffset.Location = new Point(67, 38);
            this.cbOffset.Name = "cbOffset";
            this.cbOffset.Size = new Size(121, 20);
            this.cbOffset.TabIndex = 3;

            // lblOffset
            this.lblOffset.AutoSize = true;
            this.lblOffset.Location = new Point(12, 41);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new Size(49, 12);
            this.lblOffset.TabIndex = 2;
            this.lblOffset.Text = "&Offset : ";

            // cbBank
            this.cbBank.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBank.FormattingEnabled = true;
            this.cbBank.Items.AddRange(new object[] {
            "Reserved",
            "EPC",
            "TID",
            "User"});
            this.cbBank.Location = new Point(67, 12);
            this.cbBank.Name = "cbBank";
            this.cbBank.Size = new Size(121, 20);
            this.cbBank.TabIndex = 1;

            // lblBank
            this.lblBank.AutoSize = true;
            this.lblBank.Location = new Point(12, 15);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new Size(45, 12);
            this.lblBank.TabIndex = 0;
            this.lblBank.Text = "&Bank : ";

            // txtValue
            this.txtValue.Location = new Point(67, 64);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new Size(230, 21);
            this.txtValue.TabIndex = 5;
            this.txtValue.KeyPress += new KeyPressEventHandler(this.txtValue_KeyPress);

            // lblValue
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new Point(12, 67);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new Size(49, 12);
            this.lblValue.TabIndex = 4;
            this.lblValue.Text = "&Value : ";

            // Form
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(309, 126);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.cbOffset);
            this.Controls.Add(this.lblOffset);
            this.Controls.Add(this.cbBank);
            this.Controls.Add(this.lblBank);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WriteMemoryDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Write Memory";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
