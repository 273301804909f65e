using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MainPage
{
    partial class RX36_3003
    {

        private IContainer components = null;

        private ListBox ProgramMsg;
        private Label label6;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private GroupBox DeviceInfo;
        private Label DevicePath;
        private Timer ISP;
        internal ComboBox DevicePName;
        private Timer StartListDevice;
        internal ProgressBar ProgressBarM;
        private Button FWWrite;

      
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RX36_3003));
            this.ProgramMsg = new System.Windows.Forms.ListBox();
            this.DevicePName = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.DeviceInfo = new System.Windows.Forms.GroupBox();
            this.FWWrite = new System.Windows.Forms.Button();
            this.ProgressBarM = new System.Windows.Forms.ProgressBar();
            this.DevicePath = new System.Windows.Forms.Label();
            this.ISP = new System.Windows.Forms.Timer(this.components);
            this.StartListDevice = new System.Windows.Forms.Timer(this.components);
            this.DeviceInfo.SuspendLayout();
            this.SuspendLayout();

            // ProgramMsg
            this.ProgramMsg.BackColor = System.Drawing.Color.Black;
            this.ProgramMsg.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ProgramMsg.ForeColor = System.Drawing.Color.Gold;
            this.ProgramMsg.FormattingEnabled = true;
            this.ProgramMsg.HorizontalScrollbar = true;
            this.ProgramMsg.ItemHeight = 16;
            this.ProgramMsg.Location = new System.Drawing.Point(3, 93);
            this.ProgramMsg.Name = "ProgramMsg";
            this.ProgramMsg.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.ProgramMsg.Size = new System.Drawing.Size(481, 68);
            this.ProgramMsg.TabIndex = 0;
            this.ProgramMsg.TabStop = false;
            this.ProgramMsg.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RX36_3003_MouseClick);

            // DevicePName
            this.DevicePName.BackColor = System.Drawing.Color.Black;
            this.DevicePName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DevicePName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DevicePName.ForeColor = System.Drawing.Color.Black;
            this.DevicePName.FormattingEnabled = true;
            this.DevicePName.Location = new System.Drawing.Point(9, 19);
            this.DevicePName.MaxDropDownItems = 100;
            this.DevicePName.Name = "DevicePName";
            this.DevicePName.Size = new System.Drawing.Size(461, 24);
            this.DevicePName.TabIndex = 0;
            this.DevicePName.TabStop = false;
            this.DevicePName.SelectedIndexChanged += new System.EventHandler(this.DevicePName_SelectedIndexChanged);
            this.DevicePName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RX36_3003_MouseClick);

            // label6
            this.label6.Font = new System.Drawing.Font("細明體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label6.Location = new System.Drawing.Point(481, 562);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 23);
            this.label6.TabIndex = 40;
            this.label6.Text = "裝置路徑:";

            // DeviceInfo
            this.DeviceInfo.BackColor = System.Drawing.Color.Transparent;
            this.DeviceInfo.Controls.Add(this.FWWrite);
            this.DeviceInfo.Controls.Add(this.ProgressBarM);
            this.DeviceInfo.Controls.Add(this.DevicePName);
            this.DeviceInfo.Enabled = false;
            this.DeviceInfo.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DeviceInfo.ForeColor = System.Drawing.Color.Gold;
            this.DeviceInfo.Location = new System.Drawing.Point(3, 4);
            this.DeviceInfo.Name = "DeviceInfo";
            this.DeviceInfo.Size = new System.Drawing.Size(481, 83);
            this.DeviceInfo.TabIndex = 51;
            this.DeviceInfo.TabStop = false;
            this.DeviceInfo.Text = "Device Info";

            // FWWrite
            this.FWWrite.ForeColor = System.Drawing.Color.Black;
            this.FWWrite.Location = new System.Drawing.Point(334, 48);
            this.FWWrite.Name = "FWWrite";
            this.FWWrite.Size = new System.Drawing.Size(136, 28);
            this.FWWrite.TabIndex = 52;
            this.FWWrite.Text = "&FirmwareUpdate";
            this.FWWrite.UseVisualStyleBackColor = true;
            this.FWWrite.Click += new System.EventHandler(this.FWWrite_Click);
            this.FWWrite.MouseLeave += new System.EventHandler(this.FWWrite_MouseLeave);

            // ProgressBarM
            this.ProgressBarM.Location = new System.Drawing.Point(10, 49);
            this.ProgressBarM.Maximum = 0;
            this.ProgressBarM.Name = "ProgressBarM";
            this.ProgressBarM.Size = new System.Drawing.Size(318, 26);
            this.ProgressBarM.Step = 1;
            this.ProgressBarM.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.ProgressBarM.TabIndex = 0;
            this.ProgressBarM.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RX36_3003_MouseClick);

            // DevicePath
            this.DevicePath.Font = new System.Drawing.Font("細明體", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.DevicePath.Location = new System.Drawing.Point(560, 561);
            this.DevicePath.Name = "DevicePath";
            this.DevicePath.Size = new System.Drawing.Size(218, 24);
            this.DevicePath.TabIndex = 45;

            // ISP
            this.ISP.Interval = 500;
            this.ISP.Tick += new System.EventHandler(this.ISP_Tick);

            // StartListDevice
            this.StartListDevice.Interval = 1200;
            this.StartListDevice.Tick += new System.EventHandler(this.StartListDevice_Tick);

            // Form
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(488, 165);
            this.Controls.Add(this.DeviceInfo);
            this.Controls.Add(this.DevicePath);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.ProgramMsg);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "RX36_3003";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GAMING MOUSE MEMORY WRITER";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RX36_3003_FormClosing);
            this.Load += new System.EventHandler(this.RX36_3003_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RX36_3003_MouseClick);
            this.MouseEnter += new System.EventHandler(this.RX36_3003_MouseEnter);
            this.DeviceInfo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
