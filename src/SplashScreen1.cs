/*
 * Splash form with a marquee progress bar, two labels and a logo picture laid out in
 * InitializeComponent. It adds no behaviour beyond the base splash screen.
 */
using DevExpress.XtraSplashScreen;
using System;

namespace DownloadCALVENIXInvoices
{
	public class SplashScreen1 : SplashScreen
	{
		private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.PictureEdit pictureEdit1;
		private System.ComponentModel.IContainer components = null;

		public SplashScreen1()
		{
			InitializeComponent();
		}

		public override void ProcessCommand(Enum cmd, object arg)
		{
			// Commands go straight to the base class, so no command changes anything on this form.
			base.ProcessCommand(cmd, arg);
		}

		private void SplashScreen1_Load(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Designer components are disposed only on an explicit Dispose and only when the
			// container exists.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.marqueeProgressBarControl1 = new DevExpress.XtraEditors.MarqueeProgressBarControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// marqueeProgressBarControl1
			// 
			this.marqueeProgressBarControl1.EditValue = 0;
			this.marqueeProgressBarControl1.Location = new System.Drawing.Point(12, 40);
			this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
			this.marqueeProgressBarControl1.Size = new System.Drawing.Size(404, 12);
			this.marqueeProgressBarControl1.TabIndex = 5;
			// 
			// labelControl1
			// 
			this.labelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.labelControl1.Location = new System.Drawing.Point(322, 101);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(94, 15);
			this.labelControl1.TabIndex = 6;
			this.labelControl1.Text = "Copyright © 2022";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(12, 15);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(50, 15);
			this.labelControl2.TabIndex = 7;
			this.labelControl2.Text = "Starting...";
			// 
			// pictureEdit1
			// 
			this.pictureEdit1.EditValue = DownloadCALVENIXInvoices.Properties.Resources.logo_dai;
			this.pictureEdit1.Location = new System.Drawing.Point(12, 79);
			this.pictureEdit1.Name = "pictureEdit1";
			this.pictureEdit1.Properties.AllowFocused = false;
			this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
			this.pictureEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pictureEdit1.Properties.ShowMenu = false;
			this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
			this.pictureEdit1.Size = new System.Drawing.Size(160, 48);
			this.pictureEdit1.TabIndex = 8;
			// 
			// SplashScreen1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(434, 128);
			this.Controls.Add(this.pictureEdit1);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.marqueeProgressBarControl1);
			this.Name = "SplashScreen1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.SplashScreen1_Load);
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
