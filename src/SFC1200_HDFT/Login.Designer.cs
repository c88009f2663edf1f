namespace SFC1200_HDFT
{
    partial class Login
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.grpDevice = new System.Windows.Forms.GroupBox();
            this.txtChannel = new System.Windows.Forms.TextBox();
            this.btnSetChannel = new System.Windows.Forms.Button();
            this.btnSearchChannel = new System.Windows.Forms.Button();
            this.btnChannel16 = new System.Windows.Forms.Button();
            this.btnMulticast = new System.Windows.Forms.Button();
            this.btnUnicast = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.grpDevice.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "장치 IP";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(80, 12);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(160, 21);
            this.txtIP.TabIndex = 1;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(250, 11);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "접속";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // txtInfo
            // 
            this.txtInfo.Font = new System.Drawing.Font("Courier New", 9F);
            this.txtInfo.Multiline = true;
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtInfo.Location = new System.Drawing.Point(15, 45);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new System.Drawing.Size(450, 300);
            this.txtInfo.TabIndex = 3;
            // 
            // grpDevice
            // 
            this.grpDevice.Controls.Add(this.txtChannel);
            this.grpDevice.Controls.Add(this.btnSetChannel);
            this.grpDevice.Controls.Add(this.btnSearchChannel);
            this.grpDevice.Controls.Add(this.btnChannel16);
            this.grpDevice.Controls.Add(this.btnMulticast);
            this.grpDevice.Controls.Add(this.btnUnicast);
            this.grpDevice.Controls.Add(this.btnDefault);
            this.grpDevice.Enabled = false;
            this.grpDevice.Location = new System.Drawing.Point(15, 355);
            this.grpDevice.Name = "grpDevice";
            this.grpDevice.Size = new System.Drawing.Size(450, 85);
            this.grpDevice.TabIndex = 4;
            this.grpDevice.TabStop = false;
            this.grpDevice.Text = "장치 설정";
            // 
            // txtChannel
            // 
            this.txtChannel.Location = new System.Drawing.Point(10, 21);
            this.txtChannel.Name = "txtChannel";
            this.txtChannel.Size = new System.Drawing.Size(50, 21);
            this.txtChannel.TabIndex = 0;
            // 
            // btnSetChannel
            // 
            this.btnSetChannel.Location = new System.Drawing.Point(66, 20);
            this.btnSetChannel.Name = "btnSetChannel";
            this.btnSetChannel.Size = new System.Drawing.Size(75, 23);
            this.btnSetChannel.TabIndex = 1;
            this.btnSetChannel.Text = "채널 설정";
            this.btnSetChannel.UseVisualStyleBackColor = true;
            this.btnSetChannel.Click += new System.EventHandler(this.btnSetChannel_Click);
            // 
            // btnSearchChannel
            // 
            this.btnSearchChannel.Location = new System.Drawing.Point(147, 20);
            this.btnSearchChannel.Name = "btnSearchChannel";
            this.btnSearchChannel.Size = new System.Drawing.Size(75, 23);
            this.btnSearchChannel.TabIndex = 2;
            this.btnSearchChannel.Text = "채널 검색";
            this.btnSearchChannel.UseVisualStyleBackColor = true;
            this.btnSearchChannel.Click += new System.EventHandler(this.btnSearchChannel_Click);
            // 
            // btnChannel16
            // 
            this.btnChannel16.Location = new System.Drawing.Point(228, 20);
            this.btnChannel16.Name = "btnChannel16";
            this.btnChannel16.Size = new System.Drawing.Size(75, 23);
            this.btnChannel16.TabIndex = 3;
            this.btnChannel16.Text = "채널 16";
            this.btnChannel16.UseVisualStyleBackColor = true;
            this.btnChannel16.Click += new System.EventHandler(this.btnChannel16_Click);
            // 
            // btnMulticast
            // 
            this.btnMulticast.Location = new System.Drawing.Point(10, 51);
            this.btnMulticast.Name = "btnMulticast";
            this.btnMulticast.Size = new System.Drawing.Size(75, 23);
            this.btnMulticast.TabIndex = 4;
            this.btnMulticast.Text = "Multicast";
            this.btnMulticast.UseVisualStyleBackColor = true;
            this.btnMulticast.Click += new System.EventHandler(this.btnMulticast_Click);
            // 
            // btnUnicast
            // 
            this.btnUnicast.Location = new System.Drawing.Point(91, 51);
            this.btnUnicast.Name = "btnUnicast";
            this.btnUnicast.Size = new System.Drawing.Size(75, 23);
            this.btnUnicast.TabIndex = 5;
            this.btnUnicast.Text = "Unicast";
            this.btnUnicast.UseVisualStyleBackColor = true;
            this.btnUnicast.Click += new System.EventHandler(this.btnUnicast_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(172, 51);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(75, 23);
            this.btnDefault.TabIndex = 6;
            this.btnDefault.Text = "기본 설정";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 452);
            this.Controls.Add(this.grpDevice);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.label1);
            this.Name = "Login";
            this.Text = "SFC1200-HDFT";
            this.Load += new System.EventHandler(this.Login_Load);
            this.grpDevice.ResumeLayout(false);
            this.grpDevice.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.GroupBox grpDevice;
        private System.Windows.Forms.TextBox txtChannel;
        private System.Windows.Forms.Button btnSetChannel;
        private System.Windows.Forms.Button btnSearchChannel;
        private System.Windows.Forms.Button btnChannel16;
        private System.Windows.Forms.Button btnMulticast;
        private System.Windows.Forms.Button btnUnicast;
        private System.Windows.Forms.Button btnDefault;
    }
}
