/*
 * A modal picker that offers three table layouts as picture buttons. The static Select shows it
 * and returns 0, 1 or 2 for the layout clicked, or -1 when the dialog is cancelled or closed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using baa;

namespace DALVEREX.DORROTRA.Report3
{
	public class SelectTableForm : Form
	{
		public int type;

		public SelectTableForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Handler names are offset from the buttons: button1 returns 0, button3 (button2_Click)
		/// returns 1, and button4 (button3_Click) returns 2; button2 is Cancel.
		/// </summary>
		public static int Select()
		{
			using (var frm = new SelectTableForm())
			{
				if (frm.ShowDialog() == DialogResult.OK)
				{
					return frm.type;
				}
			}

			return -1;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			type = 0;
			DialogResult = DialogResult.OK;
		}

		private void button2_Click(object sender, EventArgs e)
		{
			type = 1;
			DialogResult = DialogResult.OK;
		}

		private void button3_Click(object sender, EventArgs e)
		{
			type = 2;
			DialogResult = DialogResult.OK;
		}

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(SelectTableForm));
			button1 = new Button();
			button2 = new Button();
			button3 = new Button();
			button4 = new Button();
			SuspendLayout();
			// 
			// button1
			// 
			button1.BackColor = System.Drawing.Color.White;
			button1.FlatStyle = FlatStyle.Flat;
			button1.Image = (System.Drawing.Image)resources.GetObject(bgt.ImgPath_TableReport_2());
			button1.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			button1.Location = new System.Drawing.Point(12, 12);
			button1.Name = bgt.button1_Name();
			button1.Size = new System.Drawing.Size(197, 131);
			button1.TabIndex = 0;
			button1.Text = bgt.DesignReportForm3_MI_LayoutType_0_0();
			button1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			button1.UseVisualStyleBackColor = false;
			button1.Click += button1_Click;
			// 
			// button2
			// 
			button2.DialogResult = DialogResult.Cancel;
			button2.Location = new System.Drawing.Point(275, 149);
			button2.Name = bgt.button3_Name();
			button2.Size = new System.Drawing.Size(75, 23);
			button2.TabIndex = 1;
			button2.Text = bgt.StdTableForm_Cancel();
			button2.UseVisualStyleBackColor = true;
			// 
			// button3
			// 
			button3.BackColor = System.Drawing.Color.White;
			button3.FlatStyle = FlatStyle.Flat;
			button3.Image = (System.Drawing.Image)resources.GetObject(bgt.ImgPath_TableReport_1());
			button3.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			button3.Location = new System.Drawing.Point(215, 12);
			button3.Name = bgt.butFormat_Name();
			button3.Size = new System.Drawing.Size(197, 131);
			button3.TabIndex = 2;
			button3.Text = bgt.DesignReportForm3_MI_LayoutType_1_0();
			button3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			button3.UseVisualStyleBackColor = false;
			button3.Click += button2_Click;
			// 
			// button4
			// 
			button4.BackColor = System.Drawing.Color.White;
			button4.FlatStyle = FlatStyle.Flat;
			button4.Image = (System.Drawing.Image)resources.GetObject(bgt.ImgPath_TableReport_0());
			button4.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			button4.Location = new System.Drawing.Point(418, 12);
			button4.Name = bgt.butRemoveFormat_Name();
			button4.Size = new System.Drawing.Size(197, 131);
			button4.TabIndex = 3;
			button4.Text = bgt.DesignReportForm3_MI_LayoutType_0_1();
			button4.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			button4.UseVisualStyleBackColor = false;
			button4.Click += button3_Click;
			// 
			// SelectTableForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = button2;
			ClientSize = new System.Drawing.Size(624, 178);
			Controls.Add(button4);
			Controls.Add(button3);
			Controls.Add(button2);
			Controls.Add(button1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = bgt.SelectTableTypeForm_Name();
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = bgt.StdTableForm_SelTableLayout();
			ResumeLayout(false);
		}

		#endregion

		private IContainer components;
		private Button button1;
		private Button button2;
		private Button button3;
		private Button button4;
	}
}
