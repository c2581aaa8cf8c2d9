namespace VdcModuleVmUi.ClashDetection
{
    partial class ClashDetectionControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost2 = new System.Windows.Forms.Integration.ElementHost();
            this.HostedClashDetectionToolbar = new ClashDetectionToolbar();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.HostedGrid = new VdcUi.VdcDataGrid();
            this.SuspendLayout();
            // 
            // elementHost2
            // 
            this.elementHost2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHost2.Location = new System.Drawing.Point(0, 0);
            this.elementHost2.Name = "elementHost2";
            this.elementHost2.Size = new System.Drawing.Size(968, 55);
            this.elementHost2.TabIndex = 8;
            this.elementHost2.Text = "elementHost2";
            this.elementHost2.Child = this.HostedClashDetectionToolbar;
            // 
            // elementHost1
            // 
            this.elementHost1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHost1.Location = new System.Drawing.Point(0, 58);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(968, 200);
            this.elementHost1.TabIndex = 7;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.HostedGrid;
            // 
            // ClashDetectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost2);
            this.Controls.Add(this.elementHost1);
            this.Name = "ClashDetectionControl";
            this.Size = new System.Drawing.Size(968, 258);
            this.VisibleChanged += new System.EventHandler(this.ClashDetectionControl_VisibleChanged);
            this.MouseEnter += new System.EventHandler(this.ClashDetectionControl_MouseEnter);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Integration.ElementHost elementHost1;
        public VdcUi.VdcDataGrid HostedGrid;
        public System.Windows.Forms.Integration.ElementHost elementHost2;
        public ClashDetectionToolbar HostedClashDetectionToolbar;
    }
}
