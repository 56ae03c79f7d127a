namespace FenveTor.PortalExportShell
{
    partial class PortalExportQueue
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_progress;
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
        private void InitializeComponent()
        {
            this.lbl_progress = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_progress
            // 
            this.lbl_progress.AutoSize = true;
            this.lbl_progress.Location = new System.Drawing.Point(19, 18);
            this.lbl_progress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_progress.Name = "lbl_progress";
            this.lbl_progress.Size = new System.Drawing.Size(256, 20);
            this.lbl_progress.TabIndex = 0;
            this.lbl_progress.Text = "Sending to Portal is in progress...";
            // 
            // PortalExportQueue
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 55);
            this.Controls.Add(this.lbl_progress);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "PortalExportQueue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FenveTor";
            this.Load += new System.EventHandler(this.PortalExportQueue_Load);
            this.Shown += new System.EventHandler(this.PortalExportQueue_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
