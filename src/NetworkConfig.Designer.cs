namespace WF2KUtility
{
    partial class NetworkConfig
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labIP = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.labMask = new System.Windows.Forms.Label();
            this.txtMask = new System.Windows.Forms.TextBox();
            this.labGateway = new System.Windows.Forms.Label();
            this.txtGateway = new System.Windows.Forms.TextBox();
            this.btnSet = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.labStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labIP
            // 
            this.labIP.AutoSize = true;
            this.labIP.Location = new System.Drawing.Point(12, 15);
            this.labIP.Name = "labIP";
            this.labIP.Size = new System.Drawing.Size(58, 13);
            this.labIP.TabIndex = 0;
            this.labIP.Text = "IP Address";
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(96, 12);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(150, 20);
            this.txtIP.TabIndex = 1;
            // 
            // labMask
            // 
            this.labMask.AutoSize = true;
            this.labMask.Location = new System.Drawing.Point(12, 41);
            this.labMask.Name = "labMask";
            this.labMask.Size = new System.Drawing.Size(70, 13);
            this.labMask.TabIndex = 2;
            this.labMask.Text = "Subnet Mask";
            // 
            // txtMask
            // 
            this.txtMask.Location = new System.Drawing.Point(96, 38);
            this.txtMask.Name = "txtMask";
            this.txtMask.Size = new System.Drawing.Size(150, 20);
            this.txtMask.TabIndex = 3;
            // 
            // labGateway
            // 
            this.labGateway.AutoSize = true;
            this.labGateway.Location = new System.Drawing.Point(12, 67);
            this.labGateway.Name = "labGateway";
            this.labGateway.Size = new System.Drawing.Size(49, 13);
            this.labGateway.TabIndex = 4;
            this.labGateway.Text = "Gateway";
            // 
            // txtGateway
            // 
            this.txtGateway.Location = new System.Drawing.Point(96, 64);
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.Size = new System.Drawing.Size(150, 20);
            this.txtGateway.TabIndex = 5;
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(96, 94);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(72, 25);
            this.btnSet.TabIndex = 6;
            this.btnSet.Text = "Set";
            this.btnSet.UseVisualStyleBackColor = true;
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(174, 94);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(72, 25);
            this.btnExit.TabIndex = 7;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // labStatus
            // 
            this.labStatus.Location = new System.Drawing.Point(12, 128);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(234, 13);
            this.labStatus.TabIndex = 8;
            // 
            // NetworkConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 150);
            this.Controls.Add(this.labIP);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.labMask);
            this.Controls.Add(this.txtMask);
            this.Controls.Add(this.labGateway);
            this.Controls.Add(this.txtGateway);
            this.Controls.Add(this.btnSet);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.labStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NetworkConfig";
            this.Load += new System.EventHandler(this.NetworkConfig_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labIP;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Label labMask;
        private System.Windows.Forms.TextBox txtMask;
        private System.Windows.Forms.Label labGateway;
        private System.Windows.Forms.TextBox txtGateway;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label labStatus;
    }
}
