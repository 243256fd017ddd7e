using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DALVEREX.DORROTRA.Report3
{
	/// <summary>
	/// Shows the properties of a data source in a property grid.
	/// </summary>
	public class DBPropForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PropertyGrid patPropertyGrid;

		public DBPropForm(object ds)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_datasource = ds;
		}

		/// <summary>
		/// Shows ds modally. Grid edits go straight to ds and nothing is returned. The finally
		/// disposes the form even if ShowDialog throws.
		/// </summary>
		public static void Apply(object ds)
		{
			DBPropForm frm = new DBPropForm(ds);
			try
			{
				frm.ShowDialog();
			}
			finally
			{
				frm.Dispose();
			}
		}

		private object _datasource;

		private void DBPropForm_Load(object sender, System.EventArgs e)
		{
			// The object reaches the grid when Load fires during ShowDialog, not in the
			// constructor.
			patPropertyGrid.SelectedObject = _datasource;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.patPropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// patPropertyGrid
			// 
			this.patPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.patPropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.patPropertyGrid.Name = "patPropertyGrid";
			this.patPropertyGrid.Size = new System.Drawing.Size(800, 450);
			this.patPropertyGrid.TabIndex = 0;
			// 
			// DBPropForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Controls.Add(this.patPropertyGrid);
			this.Name = "DBPropForm";
			this.Text = "DBPropForm";
			this.Load += new System.EventHandler(this.DBPropForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
