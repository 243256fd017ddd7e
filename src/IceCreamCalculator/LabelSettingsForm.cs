/*
 * Modal dialog that edits label options stored as static members of LabelForm: two uppercase
 * flags, three weight texts and a best-before count. Apply builds the dialog, shows it modally and
 * disposes it, returning true only when it closes with OK. The Load handler copies the current
 * LabelForm values into the controls, and the OK button's Click handler copies them back. The
 * best-before text is converted through ICEAPI.GetWeight before being stored. The Validating
 * handlers on all four numeric boxes hand off to ICEAPI.ValidateNumericRange with no bounds given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using a;

namespace IceCreamCalculator
{ 
	public class LabelSettingsForm : global::System.Windows.Forms.Form
	{
		private IContainer components;

		private CheckBox highlightUppercaseCheckBox;

		private Button okButton;

		private Button cancelButton;

		private CheckBox firstUppercaseCheckBox;

		private Label bestBeforeLabel;

		private TextBox bestBeforeTextBox;

		private Label bestBeforeUnitLabel;

		private TextBox weight1TextBox;

		private Label weight1Label;

		private Label weight1UnitLabel;

		private TextBox weight2TextBox;

		private Label weight2Label;

		private Label weight2UnitLabel;

		private TextBox weight3TextBox;

		private Label weight3Label;

		private Label weight3UnitLabel;

		public LabelSettingsForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so that every control it walks already exists and has
			// its designer text.
			Translator.TranslateControl(this);
		}

		public static bool Apply()
		{
			object obj = new LabelSettingsForm();
			try
			{
				// OK closes the dialog only after okButton_Click has saved. Cancel, Escape (the
				// CancelButton) and closing the window all fall through to false with LabelForm
				// left untouched.
				if (((Form)obj).ShowDialog() == DialogResult.OK)
				{
					return true;
				}
			}
			finally
			{
				((IDisposable)obj)?.Dispose();
			}
			return false;
		}

		private void LabelSettingsForm_Load(object sender, EventArgs e)
		{
			LoadSettings();
		}


		private void LoadSettings()
		{
			highlightUppercaseCheckBox.Checked = LabelForm.HighlightUppercaseChecked;
			firstUppercaseCheckBox.Checked = LabelForm.FirstUppercase;
			weight1TextBox.Text = LabelForm.W1Text;
			weight2TextBox.Text = LabelForm.W2Text;
			weight3TextBox.Text = LabelForm.W3Text;
			// BestBefore is an int, shown here in its default string form and parsed back in
			// SaveSettings.
			bestBeforeTextBox.Text = LabelForm.BestBefore.ToString();
		}

		private void SaveSettings()
		{
			LabelForm.HighlightUppercaseChecked = highlightUppercaseCheckBox.Checked;
			LabelForm.FirstUppercase = firstUppercaseCheckBox.Checked;
			LabelForm.W1Text = weight1TextBox.Text;
			LabelForm.W2Text = weight2TextBox.Text;
			LabelForm.W3Text = weight3TextBox.Text;
			// Called only from the OK click, so the settings change only on OK; the parsed value
			// is cast to int before storing.
			LabelForm.BestBefore = (int)ICEAPI.GetWeight(bestBeforeTextBox.Text);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			SaveSettings();
		}

		private void bestBeforeTextBox_Validating(object sender, CancelEventArgs e)
		{
			// Same call and arguments as the weight boxes, so best-before and weights are checked
			// alike.
			ICEAPI.ValidateNumericRange(sender, e, null, null);
		}

		private void weightTextBox_Validating(object sender, CancelEventArgs e)
		{
			ICEAPI.ValidateNumericRange(sender, e, null, null);
		}

		private void LabelSettingsForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Setting Cancel suppresses the form's built-in context-help mode, so only the
			// ICEAPI.ProcessStart call below responds to the help button.
			e.Cancel = true;
			ICEAPI.ProcessStart(LabelSettingsTexts.MainForm_BestBefore, LabelSettingsTexts.MainForm_right_palette_verb);
		}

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
			highlightUppercaseCheckBox = new CheckBox();
			okButton = new Button();
			cancelButton = new Button();
			firstUppercaseCheckBox = new CheckBox();
			bestBeforeLabel = new Label();
			bestBeforeTextBox = new TextBox();
			bestBeforeUnitLabel = new Label();
			weight1TextBox = new TextBox();
			weight1Label = new Label();
			weight1UnitLabel = new Label();
			weight2TextBox = new TextBox();
			weight2Label = new Label();
			weight2UnitLabel = new Label();
			weight3TextBox = new TextBox();
			weight3Label = new Label();
			weight3UnitLabel = new Label();
			SuspendLayout();
			highlightUppercaseCheckBox.AutoSize = true;
			highlightUppercaseCheckBox.ImeMode = ImeMode.NoControl;
			highlightUppercaseCheckBox.Location = new Point(14, 36);
			highlightUppercaseCheckBox.Margin = new Padding(4, 3, 4, 3);
			highlightUppercaseCheckBox.Name = LabelSettingsStrings.HighlightUppercaseCheckBoxName();
			highlightUppercaseCheckBox.Size = new Size(147, 19);
			highlightUppercaseCheckBox.TabIndex = 6;
			highlightUppercaseCheckBox.Text = LabelSettingsTexts.LabelSettingsForm_Text;
			highlightUppercaseCheckBox.UseVisualStyleBackColor = true;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(146, 448);
			okButton.Margin = new Padding(4, 3, 4, 3);
			okButton.Name = LabelSettingsStrings.OkButtonName();
			okButton.Size = new Size(88, 27);
			okButton.TabIndex = 21;
			okButton.Text = LabelSettingsTexts.Language;
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += okButton_Click;
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(240, 448);
			cancelButton.Margin = new Padding(4, 3, 4, 3);
			cancelButton.Name = LabelSettingsStrings.CancelButtonName();
			cancelButton.Size = new Size(88, 27);
			cancelButton.TabIndex = 22;
			cancelButton.Text = LabelSettingsTexts.size_btn_cancel;
			cancelButton.UseVisualStyleBackColor = true;
			firstUppercaseCheckBox.AutoSize = true;
			firstUppercaseCheckBox.Location = new Point(14, 60);
			firstUppercaseCheckBox.Margin = new Padding(4, 3, 4, 3);
			firstUppercaseCheckBox.Name = LabelSettingsStrings.FirstUppercaseCheckBoxName();
			firstUppercaseCheckBox.Size = new Size(135, 19);
			firstUppercaseCheckBox.TabIndex = 23;
			firstUppercaseCheckBox.Text = LabelSettingsTexts.LabelSettingsForm_FirstUppercase;
			firstUppercaseCheckBox.UseVisualStyleBackColor = true;
			bestBeforeLabel.AutoSize = true;
			bestBeforeLabel.ImeMode = ImeMode.NoControl;
			bestBeforeLabel.Location = new Point(250, 390);
			bestBeforeLabel.Margin = new Padding(4, 0, 4, 0);
			bestBeforeLabel.Name = LabelSettingsStrings.BestBeforeLabelName();
			bestBeforeLabel.Size = new Size(66, 15);
			bestBeforeLabel.TabIndex = 27;
			bestBeforeLabel.Text = LabelSettingsTexts.Days;
			bestBeforeTextBox.Location = new Point(248, 408);
			bestBeforeTextBox.Margin = new Padding(4, 3, 4, 3);
			bestBeforeTextBox.Name = LabelSettingsStrings.BestBeforeTextBoxName();
			bestBeforeTextBox.Size = new Size(115, 23);
			bestBeforeTextBox.TabIndex = 26;
			bestBeforeTextBox.Text = LabelSettingsTexts.LabelSettingsForm_BestBefore;
			bestBeforeTextBox.Validating += new CancelEventHandler(bestBeforeTextBox_Validating);
			bestBeforeUnitLabel.AutoSize = true;
			bestBeforeUnitLabel.ImeMode = ImeMode.NoControl;
			bestBeforeUnitLabel.Location = new Point(366, 417);
			bestBeforeUnitLabel.Margin = new Padding(4, 0, 4, 0);
			bestBeforeUnitLabel.Name = LabelSettingsStrings.BestBeforeUnitLabelName();
			bestBeforeUnitLabel.Size = new Size(31, 15);
			bestBeforeUnitLabel.TabIndex = 28;
			bestBeforeUnitLabel.Text = LabelSettingsTexts.LabelSettingsForm_BestBefore_Label;
			weight1TextBox.Location = new Point(13, 246);
			weight1TextBox.Margin = new Padding(4, 3, 4, 3);
			weight1TextBox.Name = LabelSettingsStrings.Weight1TextBoxName();
			weight1TextBox.Size = new Size(115, 23);
			weight1TextBox.TabIndex = 30;
			weight1TextBox.Text = LabelSettingsTexts.LabelSettingsForm_W1_Text;
			weight1TextBox.Validating += new CancelEventHandler(weightTextBox_Validating);
			weight1Label.AutoSize = true;
			weight1Label.ImeMode = ImeMode.NoControl;
			weight1Label.Location = new Point(14, 227);
			weight1Label.Margin = new Padding(4, 0, 4, 0);
			weight1Label.Name = LabelSettingsStrings.Weight1LabelName();
			weight1Label.Size = new Size(90, 15);
			weight1Label.TabIndex = 31;
			weight1Label.Text = LabelSettingsTexts.LabelSettingsForm_W_Section;
			weight1UnitLabel.AutoSize = true;
			weight1UnitLabel.ImeMode = ImeMode.NoControl;
			weight1UnitLabel.Location = new Point(131, 254);
			weight1UnitLabel.Margin = new Padding(4, 0, 4, 0);
			weight1UnitLabel.Name = LabelSettingsStrings.Weight1UnitLabelName();
			weight1UnitLabel.Size = new Size(14, 15);
			weight1UnitLabel.TabIndex = 32;
			weight1UnitLabel.Text = LabelSettingsTexts.res_String_970;
			weight2TextBox.Location = new Point(13, 292);
			weight2TextBox.Margin = new Padding(4, 3, 4, 3);
			weight2TextBox.Name = LabelSettingsStrings.Weight2TextBoxName();
			weight2TextBox.Size = new Size(115, 23);
			weight2TextBox.TabIndex = 33;
			weight2TextBox.Text = LabelSettingsTexts.LabelSettingsForm_W2_Text;
			weight2TextBox.Validating += new CancelEventHandler(weightTextBox_Validating);
			weight2Label.AutoSize = true;
			weight2Label.ImeMode = ImeMode.NoControl;
			weight2Label.Location = new Point(14, 273);
			weight2Label.Margin = new Padding(4, 0, 4, 0);
			weight2Label.Name = LabelSettingsStrings.Weight2LabelName();
			weight2Label.Size = new Size(90, 15);
			weight2Label.TabIndex = 34;
			weight2Label.Text = LabelSettingsTexts.LabelSettingsForm_W_Section;
			weight2UnitLabel.AutoSize = true;
			weight2UnitLabel.ImeMode = ImeMode.NoControl;
			weight2UnitLabel.Location = new Point(131, 300);
			weight2UnitLabel.Margin = new Padding(4, 0, 4, 0);
			weight2UnitLabel.Name = LabelSettingsStrings.Weight2UnitLabelName();
			weight2UnitLabel.Size = new Size(14, 15);
			weight2UnitLabel.TabIndex = 35;
			weight2UnitLabel.Text = LabelSettingsTexts.res_String_970;
			weight3TextBox.Location = new Point(13, 340);
			weight3TextBox.Margin = new Padding(4, 3, 4, 3);
			weight3TextBox.Name = LabelSettingsStrings.Weight3TextBoxName();
			weight3TextBox.Size = new Size(115, 23);
			weight3TextBox.TabIndex = 36;
			weight3TextBox.Text = LabelSettingsTexts.LabelSettingsForm_W3_Text;
			weight3TextBox.Validating += new CancelEventHandler(weightTextBox_Validating);
			weight3Label.AutoSize = true;
			weight3Label.ImeMode = ImeMode.NoControl;
			weight3Label.Location = new Point(14, 322);
			weight3Label.Margin = new Padding(4, 0, 4, 0);
			weight3Label.Name = LabelSettingsStrings.Weight3LabelName();
			weight3Label.Size = new Size(90, 15);
			weight3Label.TabIndex = 37;
			weight3Label.Text = LabelSettingsTexts.LabelSettingsForm_W_Section;
			weight3UnitLabel.AutoSize = true;
			weight3UnitLabel.ImeMode = ImeMode.NoControl;
			weight3UnitLabel.Location = new Point(131, 348);
			weight3UnitLabel.Margin = new Padding(4, 0, 4, 0);
			weight3UnitLabel.Name = LabelSettingsStrings.Weight3UnitLabelName();
			weight3UnitLabel.Size = new Size(14, 15);
			weight3UnitLabel.TabIndex = 38;
			weight3UnitLabel.Text = LabelSettingsTexts.res_String_970;
			AcceptButton = okButton;
			AutoScaleDimensions = new SizeF(7f, 15f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			ClientSize = new Size(475, 483);
			Controls.Add(weight3TextBox);
			Controls.Add(weight3Label);
			Controls.Add(weight3UnitLabel);
			Controls.Add(weight2TextBox);
			Controls.Add(weight2Label);
			Controls.Add(weight2UnitLabel);
			Controls.Add(weight1TextBox);
			Controls.Add(weight1Label);
			Controls.Add(weight1UnitLabel);
			Controls.Add(bestBeforeUnitLabel);
			Controls.Add(bestBeforeLabel);
			Controls.Add(bestBeforeTextBox);
			Controls.Add(firstUppercaseCheckBox);
			Controls.Add(cancelButton);
			Controls.Add(okButton);
			Controls.Add(highlightUppercaseCheckBox);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpButton = true;
			Margin = new Padding(4, 3, 4, 3);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = LabelSettingsStrings.FormName();
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = LabelSettingsTexts.LabelSettingsForm_Text_String;
			HelpButtonClicked += new CancelEventHandler(LabelSettingsForm_HelpButtonClicked);
			Load += new EventHandler(LabelSettingsForm_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
