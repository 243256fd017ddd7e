/*
 * Shows a modal rich-text editor for a recipe's note. Apply builds the form, which copies the
 * recipe's RTF and runs Calc. Load then puts that RTF into the text control. On closing, the user
 * is asked whether to save. Yes saves the editor text into rtf and ends with OK, which Apply
 * writes back to the recipe. Cancel keeps the dialog open.
 */
using TXTextControl;
using TXTextControl.Windows.Forms.Ribbon;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public class NoteForm : Form
	{
		private Recipe recipe;
		private IContainer components;
		private Panel panel;
		private Button buttonCancel;
		private Button buttonOK;
		private Button buttonThemes;
		private TextControl textControl;
		private Ribbon ribbon;
		private RibbonFormattingTab ribbonFormatting;
		private RibbonViewTab ribbonView;
		private RibbonInsertTab ribbonInsert;
		private TXTextControl.StatusBar statusBar;
		public string rtf  = "";
		/// <summary>
		/// The RTF must be copied here, before Load, because FormNote_Load reads this field into
		/// the editor.
		/// </summary>
		public NoteForm(Recipe r)
		{
			this.InitializeComponent();
			Translator.TranslateControl(this);

			this.rtf = r.Rtf;
			this.recipe = r;
			recipe.Calc();
		}
		
		/// <summary>
		/// Returns true only when the dialog ends with OK, and only then replaces r.Rtf with the
		/// edited text. Otherwise the recipe is left unchanged.
		/// </summary>
		public static bool Apply(Recipe r)
		{
			using (var f = new NoteForm(r))
			{
				if (f.ShowDialog() == DialogResult.OK)
				{
					r.Rtf = f.rtf;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Wired to the OK button, so the editor content is saved to rtf before the form starts
		/// closing.
		/// </summary>
		private void buttonWord_Click(object sender, EventArgs e)
		{
			this.textControl.Save(out this.rtf, TXTextControl.StringStreamType.RichTextFormat);
		}

		private void buttonIng_Click(object sender, EventArgs e)
		{
			string s = "";
			foreach (var a in this.recipe.GetIngredients())
			{
				s += a.Name + ";" + a.Value1 + ";" + a.Value2 + "\r";
			}
		}

		private void buttonResults_Click(object sender, EventArgs e)
		{
			string s = "";
			foreach (var a in this.recipe.GetData(true))
			{
				s += Translator.GetString(a.Name) + ";" + a.Value1 + "\r";
			}
		}

		private void buttonThemes_Click(object sender, EventArgs e)
		{
			ICEAPI.ProcessStart(PathHelp.GetThemePath(), "");
		}

		private void FormNote_Load(object sender, EventArgs e)
		{
			this.textControl.Load(this.rtf, TXTextControl.StringStreamType.RichTextFormat);
		}

		private void FormNote_Shown(object sender, EventArgs e)
		{
			this.ribbon.SelectedTab = this.ribbonFormatting;
			this.textControl.Focus();
		}

		private void buttonThemesApply_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Runs on every close, including the OK and Cancel buttons. The DialogResult set here
		/// replaces the one the button set, so answering No ends with Cancel even after OK.
		/// </summary>
		private void FormNote_FormClosing(object sender, FormClosingEventArgs e)
		{
			var r = MessageBox.Show(Translator.GetString("SaveAndClose"), recipe.Name, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
			if (r == DialogResult.Cancel)
			{
				e.Cancel = true;
				return;
			}
			if (r == DialogResult.Yes)
			{
				this.textControl.Save(out this.rtf, TXTextControl.StringStreamType.RichTextFormat);
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(NoteForm));
			this.panel = new Panel();
			this.buttonThemes = new Button();
			this.buttonCancel = new Button();
			this.buttonOK = new Button();
			this.textControl = new TextControl();
			this.ribbon = new Ribbon();
			this.ribbonFormatting = new RibbonFormattingTab();
			this.ribbonView = new RibbonViewTab();
			this.ribbonInsert = new RibbonInsertTab();
			this.statusBar = new TXTextControl.StatusBar();
			this.panel.SuspendLayout();
			this.ribbon.SuspendLayout();
			this.SuspendLayout();
			// panel
			this.panel.Controls.Add(this.buttonThemes);
			this.panel.Controls.Add(this.buttonCancel);
			this.panel.Controls.Add(this.buttonOK);
			resources.ApplyResources(this.panel, "panel");
			this.panel.Name = "panel";
			// buttonThemes
			resources.ApplyResources(this.buttonThemes, "buttonThemes");
			this.buttonThemes.Name = "buttonThemes";
			this.buttonThemes.UseVisualStyleBackColor = true;
			this.buttonThemes.Click += new EventHandler(this.buttonThemes_Click);
			// buttonCancel
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonThemesApply_Click);
			// buttonOK
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonWord_Click);
			// textControl
			resources.ApplyResources(this.textControl, "textControl");
			this.textControl.FormattingPrinter = "";
			this.textControl.Name = "textControl";
			this.textControl.Ribbon = this.ribbon;
			this.textControl.StatusBar = this.statusBar;
			this.textControl.UserNames = null;
			// ribbon
			this.ribbon.Controls.Add(this.ribbonFormatting);
			this.ribbon.Controls.Add(this.ribbonView);
			this.ribbon.Controls.Add(this.ribbonInsert);
			resources.ApplyResources(this.ribbon, "ribbon");
			this.ribbon.HotTrack = true;
			this.ribbon.Name = "ribbon";
			this.ribbon.SelectedIndex = 3;
			// ribbonFormatting
			resources.ApplyResources(this.ribbonFormatting, "ribbonFormatting");
			this.ribbonFormatting.Name = "ribbonFormatting";
			// ribbonView
			resources.ApplyResources(this.ribbonView, "ribbonView");
			this.ribbonView.Name = "ribbonView";
			// ribbonInsert
			resources.ApplyResources(this.ribbonInsert, "ribbonInsert");
			this.ribbonInsert.Name = "ribbonInsert";
			// statusBar
			this.statusBar.BackColor = SystemColors.Control;
			resources.ApplyResources(this.statusBar, "statusBar");
			this.statusBar.Name = "statusBar";
			// NoteForm
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.textControl);
			this.Controls.Add(this.ribbon);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.panel);
			this.MinimizeBox = false;
			this.Name = "FormNote";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new FormClosingEventHandler(this.FormNote_FormClosing);
			this.Load += new EventHandler(this.FormNote_Load);
			this.Shown += new EventHandler(this.FormNote_Shown);
			this.panel.ResumeLayout(false);
			this.ribbon.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
