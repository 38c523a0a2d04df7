/*
 * Modal dialog that edits a selection mask: a memory bank, a word offset from 0 to 31, a hex mask
 * string, and a matching or non-matching action. Each property reads and writes its control
 * directly, and combo box indices stand for the values. Bank and Action therefore rely on
 * MemoryType and SelectionActionType counting in the same order as their lists. OK returns
 * DialogResult.OK, while Cancel and Escape return Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AT288Lib.Net;

namespace AT288Demo.Net.Dialog
{
    public class SelectionMaskDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private Button btnOK;
        private TextBox txtMask;
        private Label lblMask;
        private ComboBox cbOffset;
        private Label lblOffset;
        private ComboBox cbBank;
        private Label lblBank;
        private Label lblAction;
        private ComboBox cbAction;

        public SelectionMaskDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// If no bank is selected, SelectedIndex is -1 and that is what gets cast. Setting a value
        /// outside 0 to 3 throws from the combo box.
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
        /// The offset equals the list index, since item n reads "n word", so valid values are 0 to
        /// 31.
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

        public String Mask
        {
            set
            {
                this.txtMask.Text = value;
            }
            get
            {
                return this.txtMask.Text;
            }
        }

        public SelectionActionType Action
        {
            set
            {
                this.cbAction.SelectedIndex = (int)value;
            }
            get
            {
                return (SelectionActionType)this.cbAction.SelectedIndex;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog, so no explicit Close is needed. Enter
            // reaches this handler too through AcceptButton.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Lets through control keys such as Backspace, digits, and the letters A to F, turning
        /// lowercase ones into uppercase. Every other key is swallowed by setting Handled: typing
        /// 'e' enters 'E', and typing 'g' enters nothing.
        /// </summary>
        private void txtMask_KeyPress(object sender, KeyPressEventArgs e)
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
            this.txtMask = new TextBox();
            this.lblMask = new Label();
            this.cbOffset = new ComboBox();
            this.lblOffset = new Label();
            this.cbBank = new ComboBox();
            this.lblBank = new Label();
            this.lblAction = new Label();
            this.cbAction = new ComboBox();
            this.SuspendLayout();

            // btnCancel
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(116, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            // btnOK
            this.btnOK.Location = new Point(35, 120);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            // txtMask
            this.txtMask.Location = new Point(70, 64);
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new Size(121, 21);
            this.txtMask.TabIndex = 17;
            this.txtMask.KeyPress += new KeyPressEventHandler(this.txtMask_KeyPress);

            // lblMask
            this.lblMask.AutoSize = true;
            this.lblMask.Location = new Point(12, 67);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new Size(48, 12);
            this.lblMask.TabIndex = 16;
            this.lblMask.Text = "&Mask : ";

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
            this.cbOffset.Location = new Point(70, 38);
            this.cbOffset.Name = "cbOffset";
            this.cbOffset.Size = new Size(121, 20);
            this.cbOffset.TabIndex = 15;

            // lblOffset
            this.lblOffset.AutoSize = true;
            this.lblOffset.Location = new Point(12, 41);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new Size(49, 12);
            this.lblOffset.TabIndex = 14;
            this.lblOffset.Text = "&Offset : ";

            // cbBank
            this.cbBank.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBank.FormattingEnabled = true;
            this.cbBank.Items.AddRange(new object[] {
            "Reserved",
            "EPC",
            "TID",
            "User"});
            this.cbBank.Location = new Point(70, 12);
            this.cbBank.Name = "cbBank";
            this.cbBank.Size = new Size(121, 20);
            this.cbBank.TabIndex = 13;

            // lblBank
            this.lblBank.AutoSize = true;
            this.lblBank.Location = new Point(12, 15);
            this.lblBank.Name = "lblBank";
            this.lblBank.Size = new Size(45, 12);
            this.lblBank.TabIndex = 12;
            this.lblBank.Text = "&Bank : ";

            // lblAction
            this.lblAction.AutoSize = true;
            this.lblAction.Location = new Point(12, 94);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new Size(52, 12);
            this.lblAction.TabIndex = 14;
            this.lblAction.Text = "&Action : ";

            // cbAction
            this.cbAction.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAction.FormattingEnabled = true;
            this.cbAction.Items.AddRange(new object[] {
            "Matching",
            "Non-Matching"});
            this.cbAction.Location = new Point(70, 91);
            this.cbAction.Name = "cbAction";
            this.cbAction.Size = new Size(121, 20);
            this.cbAction.TabIndex = 15;

            // Form
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(203, 155);
            this.Controls.Add(this.txtMask);
            this.Controls.Add(this.lblMask);
            this.Controls.Add(this.cbAction);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.cbOffset);
            this.Controls.Add(this.lblOffset);
            this.Controls.Add(this.cbBank);
            this.Controls.Add(this.lblBank);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectionMaskDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Selection Mask";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
