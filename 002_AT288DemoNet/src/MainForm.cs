/*
 * Windows Forms front end for an AT288Lib Reader. Its buttons connect over Bluetooth or a serial
 * port, start and stop inventories, edit a selection mask and write tag memory. Click handlers
 * call the reader directly on the UI thread. The reader's Action, Response and ReadTag events are
 * marshalled back to update the status line, the tag list and the progress animation. Bank, offset
 * and action are pushed to the reader when the mask dialog closes with OK, while the mask string
 * travels with each inventory and write call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using AT288Lib.Net;
using AT288Demo.Net.Custom;
using AT288Demo.Net.Dialog;

namespace AT288Demo.Net
{
    /// <summary>
    /// Connects a Reader, runs inventories and writes through the dialogs. Reader raises its
    /// events on pool threads, so every control change from them goes through BeginInvoke.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The same rate is passed to both connection paths.
        /// </summary>
        private const int BAUDRATE = 115200;

        private System.ComponentModel.IContainer components = null;
        private Label lblConnection;
        private ComboBox cbConnection;
        private Label lblAddress;
        private TextBox txtAddress;
        private Button btnConnect;
        private Button btnDisconnect;
        private Button btnInventory;
        private Button btnStop;
        private Button btnSelectionMask;
        private Button btnWriteMemory;
        private ListBox lstTags;
        private ProgressControl ctlProgress;
        private Label lblStatus;

        /// <summary>
        /// One reader for the form's whole life, closed in Dispose.
        /// </summary>
        private Reader m_Reader;
        // The selection the mask dialog last set; the mask also goes with inventory and write.
        private MemoryType m_SelectionBank = MemoryType.EPC;
        private int m_nSelectionOffset = 2;
        private string m_strSelectionMask = "";
        private SelectionActionType m_SelectionAction = SelectionActionType.Matching;
        // The status line shows the last Action state beside the last Response message.
        private string m_strState = CommandType.Disconnected.ToString();
        private string m_strResponse = "";

        public MainForm()
        {
            this.InitializeComponent();
            // The name must match the embedded resource's manifest name; a missing resource gives
            // a null stream and construction fails.
            this.ctlProgress.Image = Image.FromStream(typeof(MainForm).Assembly.GetManifestResourceStream("AT288Demo.Net.progress.gif"));

            // The handlers use BeginInvoke, which needs the form's window handle, so events that
            // arrive before the form is shown cannot be marshalled.
            m_Reader = new Reader();
            m_Reader.Action += new EventHandler<ActionEventArgs>(this.Reader_Action);
            m_Reader.Response += new EventHandler<ResponseEventArgs>(this.Reader_Response);
            m_Reader.ReadTag += new EventHandler<ReadTagEventArgs>(this.Reader_ReadTag);
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            // Cleared so a later Action status does not carry a message from an earlier session.
            m_strResponse = "";
            // Bluetooth dials an address, USB opens a serial port name.
            bool connected = (ConnectType)this.cbConnection.SelectedIndex == ConnectType.Bluetooth
                ? m_Reader.ConnectBluetooth(this.txtAddress.Text, BAUDRATE)
                : m_Reader.Open(this.txtAddress.Text, BAUDRATE);
            // Only failure is reported here; a successful connect is shown when Reader_Action sees
            // Connected.
            if (!connected)
            {
                this.ShowStatus(m_Reader.State.ToString(), "Failed to connect " + this.txtAddress.Text);
            }
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            m_Reader.Close();
            this.ctlProgress.Visible = false;
            // The last response text is kept beside the new state.
            this.ShowStatus(m_Reader.State.ToString(), m_strResponse);
        }

        private void btnInventory_Click(object sender, EventArgs e)
        {
            // Clearing the list makes duplicate filtering in Reader_ReadTag apply per run.
            this.lstTags.Items.Clear();
            // Stays visible until a StopOperation or Disconnected action, or any response, hides
            // it.
            this.ctlProgress.Visible = true;
            m_Reader.Inventory(m_strSelectionMask);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // The progress is not hidden here; that waits for the StopOperation action.
            m_Reader.StopOperation();
        }

        private void btnSelectionMask_Click(object sender, EventArgs e)
        {
            using (SelectionMaskDialog dialog = new SelectionMaskDialog())
            {
                dialog.Bank = m_SelectionBank;
                dialog.Offset = m_nSelectionOffset;
                dialog.Mask = m_strSelectionMask;
                dialog.Action = m_SelectionAction;
                // Cancel leaves the four fields and the reader settings unchanged.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                m_SelectionBank = dialog.Bank;
                m_nSelectionOffset = dialog.Offset;
                m_strSelectionMask = dialog.Mask;
                m_SelectionAction = dialog.Action;
                // The mask itself is not pushed; it goes as an argument to Inventory and
                // WriteMemory.
                m_Reader.SetSelectionBank(m_SelectionBank);
                m_Reader.SetSelectionOffset(m_nSelectionOffset);
                m_Reader.SetSelectionAction(m_SelectionAction);
            }
        }

        private void btnWriteMemory_Click(object sender, EventArgs e)
        {
            using (WriteMemoryDialog dialog = new WriteMemoryDialog())
            {
                dialog.Bank = MemoryType.EPC;
                // Every write starts at EPC word 2, where Gen2's EPC begins after the CRC and PC
                // words, regardless of the selection settings.
                dialog.Offset = 2;
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                // The animation shows only when WriteMemory returns true; a false return gives no
                // status message.
                this.ctlProgress.Visible = m_Reader.WriteMemory(dialog.Bank, dialog.Offset, dialog.Value, m_strSelectionMask);
            }
        }

        private void Reader_Action(object sender, ActionEventArgs e)
        {
            if (e.Command == CommandType.Connected)
            {
                // Activate waits for replies, so it runs away from the UI thread.
                ThreadPool.QueueUserWorkItem(state => m_Reader.Activate());
            }
            this.BeginInvoke(new MethodInvoker(() =>
            {
                // m_strResponse is read here on the UI thread, so the line keeps the last response
                // beside the new state.
                this.ShowStatus(e.Command.ToString(), m_strResponse);
                if (e.Command == CommandType.StopOperation || e.Command == CommandType.Disconnected)
                {
                    this.ctlProgress.Visible = false;
                }
            }));
        }

        private void Reader_Response(object sender, ResponseEventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                // Any response ends the busy display, whatever its code.
                this.ShowStatus(m_strState, Reader.GetResponseMessage(e.Code));
                this.ctlProgress.Visible = false;
            }));
        }

        private void Reader_ReadTag(object sender, ReadTagEventArgs e)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                // Repeated reads of the same value are dropped until the next Inventory click
                // clears the list.
                if (!this.lstTags.Items.Contains(e.TagValue))
                {
                    this.lstTags.Items.Add(e.TagValue);
                }
            }));
        }

        /// <summary>
        /// Called only on the UI thread, from click handlers or BeginInvoke; both halves are stored
        /// so the next event can replace one and keep the other, e.g. state Connected then response
        /// X shows "Connected    X".
        /// </summary>
        private void ShowStatus(string state, string response)
        {
            m_strState = state;
            m_strResponse = response;
            this.lblStatus.Text = string.Format("{0}    {1}", state, response);
        }

        protected override void Dispose(bool disposing)
        {
            // disposing is false on the finalizer path, where the reader and components are left
            // alone.
            if (disposing)
            {
                // The reader's receive thread would keep the program running.
                m_Reader.Close();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The combo starts at index 0 (Bluetooth) and the status text matches m_strState's initial
        /// value.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblConnection = new Label();
            this.cbConnection = new ComboBox();
            this.lblAddress = new Label();
            this.txtAddress = new TextBox();
            this.btnConnect = new Button();
            this.btnDisconnect = new Button();
            this.btnInventory = new Button();
            this.btnStop = new Button();
            this.btnSelectionMask = new Button();
            this.btnWriteMemory = new Button();
            this.lstTags = new ListBox();
            this.ctlProgress = new ProgressControl();
            this.lblStatus = new Label();
            this.SuspendLayout();

            // lblConnection
            this.lblConnection.AutoSize = true;
            this.lblConnection.Location = new Point(12, 15);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Size = new Size(72, 12);
            this.lblConnection.TabIndex = 0;
            this.lblConnection.Text = "&Connection : ";

            // cbConnection
            this.cbConnection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbConnection.FormattingEnabled = true;
            this.cbConnection.Items.AddRange(new object[] {
            "Bluetooth",
            "USB"});
            this.cbConnection.Location = new Point(90, 12);
            this.cbConnection.Name = "cbConnection";
            this.cbConnection.SelectedIndex = 0;
            this.cbConnection.Size = new Size(121, 20);
            this.cbConnection.TabIndex = 1;

            // lblAddress
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new Point(12, 41);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new Size(60, 12);
            this.lblAddress.TabIndex = 2;
            this.lblAddress.Text = "&Address : ";

            // txtAddress
            this.txtAddress.Location = new Point(90, 38);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new Size(121, 21);
            this.txtAddress.TabIndex = 3;

            // btnConnect
            this.btnConnect.Location = new Point(230, 10);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new Size(85, 23);
            this.btnConnect.TabIndex = 4;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);

            // btnDisconnect
            this.btnDisconnect.Location = new Point(321, 10);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new Size(85, 23);
            this.btnDisconnect.TabIndex = 5;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.UseVisualStyleBackColor = true;
            this.btnDisconnect.Click += new EventHandler(this.btnDisconnect_Click);

            // btnInventory
            this.btnInventory.Location = new Point(12, 70);
            this.btnInventory.Name = "btnInventory";
            this.btnInventory.Size = new Size(85, 23);
            this.btnInventory.TabIndex = 6;
            this.btnInventory.Text = "&Inventory";
            this.btnInventory.UseVisualStyleBackColor = true;
            this.btnInventory.Click += new EventHandler(this.btnInventory_Click);

            // btnStop
            this.btnStop.Location = new Point(103, 70);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(85, 23);
            this.btnStop.TabIndex = 7;
            this.btnStop.Text = "&Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);

            // btnSelectionMask
            this.btnSelectionMask.Location = new Point(194, 70);
            this.btnSelectionMask.Name = "btnSelectionMask";
            this.btnSelectionMask.Size = new Size(110, 23);
            this.btnSelectionMask.TabIndex = 8;
            this.btnSelectionMask.Text = "Selection &Mask...";
            this.btnSelectionMask.UseVisualStyleBackColor = true;
            this.btnSelectionMask.Click += new EventHandler(this.btnSelectionMask_Click);

            // btnWriteMemory
            this.btnWriteMemory.Location = new Point(310, 70);
            this.btnWriteMemory.Name = "btnWriteMemory";
            this.btnWriteMemory.Size = new Size(96, 23);
            this.btnWriteMemory.TabIndex = 9;
            this.btnWriteMemory.Text = "&Write Memory...";
            this.btnWriteMemory.UseVisualStyleBackColor = true;
            this.btnWriteMemory.Click += new EventHandler(this.btnWriteMemory_Click);

            // lstTags
            this.lstTags.FormattingEnabled = true;
            this.lstTags.ItemHeight = 12;
            this.lstTags.Location = new Point(12, 101);
            this.lstTags.Name = "lstTags";
            this.lstTags.Size = new Size(356, 184);
            this.lstTags.TabIndex = 10;

            // ctlProgress
            this.ctlProgress.Location = new Point(374, 101);
            this.ctlProgress.Name = "ctlProgress";
            this.ctlProgress.Size = new Size(32, 32);
            this.ctlProgress.TabIndex = 11;
            this.ctlProgress.Visible = false;

            // lblStatus
            this.lblStatus.BorderStyle = BorderStyle.Fixed3D;
            this.lblStatus.Dock = DockStyle.Bottom;
            this.lblStatus.Location = new Point(0, 296);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(418, 20);
            this.lblStatus.TabIndex = 12;
            this.lblStatus.Text = "Disconnected";

            // Form
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(418, 316);
            this.Controls.Add(this.lblConnection);
            this.Controls.Add(this.cbConnection);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.btnDisconnect);
            this.Controls.Add(this.btnInventory);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.btnSelectionMask);
            this.Controls.Add(this.btnWriteMemory);
            this.Controls.Add(this.lstTags);
            this.Controls.Add(this.ctlProgress);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "AT288 Demo";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
