namespace RobowiiL
{
    partial class About
    {
        private System.Windows.Forms.PictureBox Logo;
        private System.Windows.Forms.Label NameVersion;
        private System.Windows.Forms.Label Developed;
        private System.Windows.Forms.Label Ga;
        private System.Windows.Forms.Label Gi;
        private System.Windows.Forms.Button OK;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.Logo = new System.Windows.Forms.PictureBox();
            this.NameVersion = new System.Windows.Forms.Label();
            this.Developed = new System.Windows.Forms.Label();
            this.Ga = new System.Windows.Forms.Label();
            this.Gi = new System.Windows.Forms.Label();
            this.OK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).BeginInit();
            this.SuspendLayout();
            // 
            // Logo
            // 
            this.Logo.Image = ((System.Drawing.Image)(resources.GetObject("Logo.Image")));
            this.Logo.Location = new System.Drawing.Point(12, 12);
            this.Logo.Name = "Logo";
            this.Logo.Size = new System.Drawing.Size(300, 283);
            this.Logo.TabIndex = 0;
            this.Logo.TabStop = false;
            // 
            // NameVersion
            // 
            this.NameVersion.AutoSize = true;
            this.NameVersion.Location = new System.Drawing.Point(319, 13);
            this.NameVersion.Name = "NameVersion";
            this.NameVersion.Size = new System.Drawing.Size(117, 13);
            this.NameVersion.TabIndex = 1;
            this.NameVersion.Text = "RoboWii.L - Vers. 5.0.1";
            // 
            // Developed
            // 
            this.Developed.AutoSize = true;
            this.Developed.Location = new System.Drawing.Point(318, 53);
            this.Developed.Name = "Developed";
            this.Developed.Size = new System.Drawing.Size(76, 13);
            this.Developed.TabIndex = 2;
            this.Developed.Text = "Developed by:";
            // 
            // Ga
            // 
            this.Ga.AutoSize = true;
            this.Ga.Location = new System.Drawing.Point(324, 70);
            this.Ga.Name = "Ga";
            this.Ga.Size = new System.Drawing.Size(84, 13);
            this.Ga.TabIndex = 3;
            this.Ga.Text = "Mario Rossi";
            // 
            // Gi
            // 
            this.Gi.AutoSize = true;
            this.Gi.Location = new System.Drawing.Point(325, 88);
            this.Gi.Name = "Gi";
            this.Gi.Size = new System.Drawing.Size(70, 13);
            this.Gi.TabIndex = 4;
            this.Gi.Text = "Paolo Bianchi";
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(321, 104);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(218, 191);
            this.OK.TabIndex = 5;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 306);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Gi);
            this.Controls.Add(this.Ga);
            this.Controls.Add(this.Developed);
            this.Controls.Add(this.NameVersion);
            this.Controls.Add(this.Logo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            ((System.ComponentModel.ISupportInitialize)(this.Logo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
