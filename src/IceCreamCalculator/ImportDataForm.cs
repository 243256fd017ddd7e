/*
 * Rebuilds the ingredient database inside a modal dialog. Once the form is shown, it deletes the
 * existing database file, creates a schema, and collects ingredients from SQLIngredients2 plus
 * each qualifying .ice file in the data folder. It then overlays standard cost and density values,
 * registers every ingredient in ICCForm.DB and passes the list to CreateDatabase. Apply reports
 * whether that sequence finished without an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public class ImportDataForm : Form
	{
		#region Variables

		private System.ComponentModel.IContainer components = (System.ComponentModel.IContainer)null;
		private Label labelWait;
		private FolderBrowserDialog folderBrowserDialog;
		private Label label1;
		#endregion

		#region Constructors

		public ImportDataForm()
		{
			InitializeComponent();
			// Form translation
			Translator.TranslateControl(this);

			this.label1.Text = LTF.ImportingFrom + " " + ICCForm.DataFolder;
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Returns true only when the Shown handler reached its success path and set DialogResult
		/// to OK; the using block disposes the form either way.
		/// </summary>
		public static bool Apply()
		{
			using (ImportDataForm form = new ImportDataForm())
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Events handling

		private void ImportDataForm_Shown(object sender, EventArgs e)
		{
			// Forces the label to paint now, because the import below runs synchronously on the UI
			// thread and blocks normal repainting.
			this.label1.Refresh();

			try
			{
				string connectionString = ICEAPI.ConnectionString();
				if (File.Exists(ICCForm.DatabaseFile))
				{
					// Running a collection and waiting for finalizers lets unreachable objects
					// release handles on the file before it is deleted.
					GC.Collect();
					GC.WaitForPendingFinalizers();
					File.Delete(ICCForm.DatabaseFile);
				}

				global::A.DataStore.CreateSchema(connectionString);

				List<Ingredient2> allIngredients = ICEAPI.SQLIngredients2();

				foreach (string db in Directory.GetFiles(ICEAPI.DataFolder, "*.ice"))
				{
					string fname = Path.GetFileNameWithoutExtension(db);
					// BasicIngredients is compared case-sensitively and the other two names in any
					// case, so colorcodes.ice is skipped but basicingredients.ice is loaded.
					if (fname == "BasicIngredients" || fname.ToUpperInvariant() == "ALLERGYCODES" || fname.ToUpperInvariant() == "COLORCODES")
						continue; // Skip the file that is not an ingredient database

					allIngredients.AddRange(ICEAPI.LoadDB(db));
				}

				// This must run before the loop, which reads CostStandard and DensityStandard.
				ICCForm.LoadCostStandard();

				foreach (Ingredient2 ai in allIngredients)
				{
					if (ai.guid == "cf8ec0ea-4ea3-4d15-812e-43709a08e12f")
					{
						ai.guid = Guid.NewGuid().ToString();
					}
					// Later entries overwrite earlier ones that have the same guid, so ingredients
					// from .ice files replace SQL ingredients with matching keys.
					ICCForm.DB[ai.guid] = ai;
					if (ICCForm.CostStandard.ContainsKey(ai.guid))
						ai.CostPerKg.Val = ICCForm.CostStandard[ai.guid];
					if (ICCForm.DensityStandard.ContainsKey(ai.guid))
						ai.GramPermL = ICCForm.DensityStandard[ai.guid];

					ai.NameUntranslated = ai.Name;

					foreach (AllergyInfo ali in ai.Allergy)
					{
						ali.NameUntranslated = ali.Name;
					}
				}

				global::A.DataStore.CreateDatabase(allIngredients, labelWait);

				DialogResult = DialogResult.OK;
				return;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.Cancel;
				return;
			}
			finally
			{
				Close();
			}
		}

		#endregion

		#region Implementation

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportDataForm));
			this.labelWait = new System.Windows.Forms.Label();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelWait
			// 
			resources.ApplyResources(this.labelWait, "labelWait");
			this.labelWait.Name = "labelWait";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// ImportForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labelWait);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Shown += new System.EventHandler(this.ImportDataForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		
	}
}
