/*
 * A modal dialog previews a merge field's value under an editable format and, on OK, assigns the
 * edited settings to its MergeFieldFormat. The constructor picks one mode from the format: a
 * numeric format string, a date-time format string, or a text-case option. Only that mode's input
 * is enabled. Every edit re-runs Format, which redraws the preview and disables OK whenever
 * formatting throws. Edit opens the dialog, returns true only on OK, and disposes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DALVEREX.DORROTRA.Report3
{
	/// <summary>
	/// Edits the formatting of a merge field with a preview of its value.
	/// </summary>
	public class FieldPropertiesForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label numLabelNumberFormat;
		private System.Windows.Forms.TextBox numTextDateTimeFormat;
		private System.Windows.Forms.Button numButtonCancel;
		private System.Windows.Forms.Button numButtonOK;
		private System.Windows.Forms.Label numLabelPreview;
		private System.Windows.Forms.Label numLabelValue;
		private System.Windows.Forms.Label numLabelFieldName;
		private System.Windows.Forms.TextBox numTextNumberFormat;
		private System.Windows.Forms.Label numLabelDateTimeFormat;
		private System.Windows.Forms.ListBox numListBoxTextFormat;
		private System.Windows.Forms.Label numLabelTextFormat;
		private System.Windows.Forms.CheckBox numUnitCheckBox;

		public FieldPropertiesForm(string name, MergeFieldFormat f, object val)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_value = val;
			_fieldFormat = f;

			numLabelFieldName.Text = name;

			// The box is enabled only for a non-empty unit, but its checked state still comes from
			// showunit.
			this.numUnitCheckBox.Enabled = (f.unit != string.Empty);

			this.numUnitCheckBox.Checked = f.showunit;
			
			// A non-null NumericFormat wins over DateTimeFormat, and an empty string still selects
			// its mode. Only when both are null does the text-case list apply.
			if(f.NumericFormat != null)
			{
				numLabelNumberFormat.Enabled = false;
				numLabelDateTimeFormat.Enabled  = true;
				numLabelTextFormat.Enabled = false;
				numTextNumberFormat.Enabled = true;
				numTextDateTimeFormat.Enabled = false;
				numListBoxTextFormat.Enabled = false;
				
				numTextNumberFormat.Text = f.NumericFormat;
			}
			else if(f.DateTimeFormat != null)
			{
				numLabelNumberFormat.Enabled = true;
				numLabelDateTimeFormat.Enabled  = false;
				numLabelTextFormat.Enabled = false;
				numTextNumberFormat.Enabled = false;
				numTextDateTimeFormat.Enabled = true;
				numListBoxTextFormat.Enabled = false;

				numTextDateTimeFormat.Text = f.DateTimeFormat;
			}
			else
			{
				numLabelNumberFormat.Enabled = false;
				numLabelDateTimeFormat.Enabled  = false;
				numLabelTextFormat.Enabled = true;
				numTextNumberFormat.Enabled = false;
				numTextDateTimeFormat.Enabled = false;
				numListBoxTextFormat.Enabled = true;

				// The TextFormat enum value is used directly as the list position, so its values
				// must match the five list items in order. Setting the index raises
				// SelectedIndexChanged, which already runs Format.
				numListBoxTextFormat.SelectedIndex = (int)f.TextFormat;
				
			}
			// Assigning a text box the same text it already holds, such as an empty format, raises
			// no TextChanged event. This explicit call makes sure a preview is drawn in that case.
			Format();

		}

		void Format()
		{
			try
			{
				// The branch is chosen by both the value's runtime type and the active mode. A
				// value matching no branch, such as a long, or a double in date-time mode, leaves
				// the label text unchanged and still enables OK. For example, 3.14159 with format
				// "0.00", unit "kg" and the box checked shows "3.14 kg".
				if(_value is double && _fieldFormat.NumericFormat != null)
				{
					double val = (double)_value;
					string unit = string.Empty;
					if(numUnitCheckBox.Checked)
						unit = " " + _fieldFormat.unit;
					numLabelValue.Text = val.ToString(numTextNumberFormat.Text) + unit;
				}	
				else if(_value is DateTime && _fieldFormat.DateTimeFormat != null)
				{
					DateTime val = (DateTime)_value;
					numLabelValue.Text = val.ToString(numTextDateTimeFormat.Text);
				}
				else if(_value is TimeSpan && _fieldFormat.DateTimeFormat != null)
				{
					TimeSpan val = (TimeSpan)_value;

					numLabelValue.Text = val.ToString(numTextDateTimeFormat.Text);
				}
				else if(_value is int && _fieldFormat.NumericFormat != null)
				{
					int val = (int)_value;
					numLabelValue.Text = val.ToString(numTextNumberFormat.Text);
				}
				else if(_value is string && numListBoxTextFormat.Enabled)
				{
					string val = (string)_value;
					System.Globalization.TextInfo info = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
					// An index of -1 (nothing selected) matches no branch and leaves the label as
					// it was.
					int opt = numListBoxTextFormat.SelectedIndex;
					
					if(opt == 0)
						numLabelValue.Text =val;
					else if(opt == 1)
						numLabelValue.Text =val.ToUpper();
					else if(opt == 2)
						numLabelValue.Text =val.ToLower();
					else if(opt == 3)
						numLabelValue.Text =ToUpperFirstLetter(val);
					else if(opt == 4)
						numLabelValue.Text =info.ToTitleCase(val);


				}
				// This line is reached only if no ToString call threw. For example, a TimeSpan
				// with format "hh:mm" throws FormatException because ':' must be escaped, so the
				// catch blanks the preview and disables OK.
				numButtonOK.Enabled = true;
			}
			catch
			{
				numLabelValue.Text = string.Empty;
				numButtonOK.Enabled = false;
			}
		}
		
		/// <summary>
		/// Only the first character of the whole string is capitalised, and every other character
		/// is lowercased: "hELLO wORLD" becomes "Hello world". A null or empty input is returned
		/// unchanged.
		/// </summary>
		public string ToUpperFirstLetter(string source)
		{
			if (string.IsNullOrEmpty(source))
				return source;

			// convert to char array of the string
			char[] letters = source.ToCharArray();

			// upper case the first char
			letters[0] = char.ToUpper(letters[0]);

			// lower case the rest
			for (int i = 1; i < letters.Length; i++)
				letters[i] = char.ToLower(letters[i]);

			return new string(letters);
		}

		public static bool Edit(string name, MergeFieldFormat f, object val)
		{
			// Image fields and boolean values never open the dialog and report no change.
			if(f.Image || val is bool)
				return false;

			bool result = false;

			FieldPropertiesForm frm = new FieldPropertiesForm(name, f, val);
			try
			{
				// The OK button's DialogResult closes the dialog, and its Click handler has
				// already stored the values by then.
				if(frm.ShowDialog() == DialogResult.OK)
					result = true;
				return result;
			}
			finally
			{
				frm.Dispose();
			}
		}

		#region Private members

		#region Variables

		private object _value;
		private MergeFieldFormat _fieldFormat;

		#endregion


		#region EventHandlers

		private void numTextNumberFormat_TextChanged(object sender, System.EventArgs e)
		{
			Format();
		}

		

		private void numTextDateTimeFormat_TextChanged(object sender, System.EventArgs e)
		{
			Format();
		}

		private void numListBoxTextFormat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Format();
		}

		private void numButtonOK_Click(object sender, System.EventArgs e)
		{
			_fieldFormat.showunit = numUnitCheckBox.Checked;

			// The null tests give the same mode the constructor chose, because neither format
			// field becomes null here.
			if(_fieldFormat.NumericFormat != null)
				_fieldFormat.NumericFormat = numTextNumberFormat.Text;
			else
				if(_fieldFormat.DateTimeFormat != null)
					_fieldFormat.DateTimeFormat = numTextDateTimeFormat.Text;
				else
					_fieldFormat.TextFormat = (TXTextControl.DocumentServer.Fields.TextFormatOptions)numListBoxTextFormat.SelectedIndex;
		}

		private void numUnitCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Format();
		}

		#endregion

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
			this.numLabelNumberFormat = new System.Windows.Forms.Label();
			this.numTextDateTimeFormat = new System.Windows.Forms.TextBox();
			this.numButtonCancel = new System.Windows.Forms.Button();
			this.numButtonOK = new System.Windows.Forms.Button();
			this.numLabelPreview = new System.Windows.Forms.Label();
			this.numLabelValue = new System.Windows.Forms.Label();
			this.numLabelFieldName = new System.Windows.Forms.Label();
			this.numTextNumberFormat = new System.Windows.Forms.TextBox();
			this.numLabelDateTimeFormat = new System.Windows.Forms.Label();
			this.numListBoxTextFormat = new System.Windows.Forms.ListBox();
			this.numLabelTextFormat = new System.Windows.Forms.Label();
			this.numUnitCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// numLabelNumberFormat
			// 
			this.numLabelNumberFormat.AutoSize = true;
			this.numLabelNumberFormat.Location = new System.Drawing.Point(9, 149);
			this.numLabelNumberFormat.Name = "numLabelNumberFormat";
			this.numLabelNumberFormat.Size = new System.Drawing.Size(90, 13);
			this.numLabelNumberFormat.TabIndex = 26;
			this.numLabelNumberFormat.Text = "Number Format";
			// 
			// numTextDateTimeFormat
			// 
			this.numTextDateTimeFormat.Location = new System.Drawing.Point(12, 165);
			this.numTextDateTimeFormat.Name = "numTextDateTimeFormat";
			this.numTextDateTimeFormat.Size = new System.Drawing.Size(133, 20);
			this.numTextDateTimeFormat.TabIndex = 25;
			this.numTextDateTimeFormat.TextChanged += new System.EventHandler(this.numTextDateTimeFormat_TextChanged);
			// 
			// numButtonCancel
			// 
			this.numButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.numButtonCancel.Location = new System.Drawing.Point(91, 291);
			this.numButtonCancel.Name = "numButtonCancel";
			this.numButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.numButtonCancel.TabIndex = 24;
			this.numButtonCancel.Text = "Cancel";
			this.numButtonCancel.UseVisualStyleBackColor = true;
			// 
			// numButtonOK
			// 
			this.numButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.numButtonOK.Location = new System.Drawing.Point(10, 291);
			this.numButtonOK.Name = "numButtonOK";
			this.numButtonOK.Size = new System.Drawing.Size(75, 23);
			this.numButtonOK.TabIndex = 23;
			this.numButtonOK.Text = "OK";
			this.numButtonOK.UseVisualStyleBackColor = true;
			this.numButtonOK.Click += new System.EventHandler(this.numButtonOK_Click);
			// 
			// numLabelPreview
			// 
			this.numLabelPreview.AutoSize = true;
			this.numLabelPreview.Location = new System.Drawing.Point(12, 31);
			this.numLabelPreview.Name = "numLabelPreview";
			this.numLabelPreview.Size = new System.Drawing.Size(34, 13);
			this.numLabelPreview.TabIndex = 22;
			this.numLabelPreview.Text = "Preview";
			// 
			// numLabelValue
			// 
			this.numLabelValue.BackColor = System.Drawing.Color.PaleGreen;
			this.numLabelValue.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.numLabelValue.Location = new System.Drawing.Point(12, 47);
			this.numLabelValue.Name = "numLabelValue";
			this.numLabelValue.Size = new System.Drawing.Size(154, 23);
			this.numLabelValue.TabIndex = 21;
			this.numLabelValue.Text = "numLabelValue";
			this.numLabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numLabelFieldName
			// 
			this.numLabelFieldName.AutoSize = true;
			this.numLabelFieldName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numLabelFieldName.Location = new System.Drawing.Point(12, 9);
			this.numLabelFieldName.Name = "numLabelFieldName";
			this.numLabelFieldName.Size = new System.Drawing.Size(41, 13);
			this.numLabelFieldName.TabIndex = 18;
			this.numLabelFieldName.Text = "numLabelFieldName";
			// 
			// numTextNumberFormat
			// 
			this.numTextNumberFormat.Location = new System.Drawing.Point(12, 97);
			this.numTextNumberFormat.Name = "numTextNumberFormat";
			this.numTextNumberFormat.Size = new System.Drawing.Size(133, 20);
			this.numTextNumberFormat.TabIndex = 27;
			this.numTextNumberFormat.TextChanged += new System.EventHandler(this.numTextNumberFormat_TextChanged);
			// 
			// numLabelDateTimeFormat
			// 
			this.numLabelDateTimeFormat.AutoSize = true;
			this.numLabelDateTimeFormat.Location = new System.Drawing.Point(9, 81);
			this.numLabelDateTimeFormat.Name = "numLabelDateTimeFormat";
			this.numLabelDateTimeFormat.Size = new System.Drawing.Size(76, 13);
			this.numLabelDateTimeFormat.TabIndex = 28;
			this.numLabelDateTimeFormat.Text = "Date-Time Format";
			// 
			// numListBoxTextFormat
			// 
			this.numListBoxTextFormat.FormattingEnabled = true;
			this.numListBoxTextFormat.Items.AddRange(new object[] {
            "No formatting",
            "UPPERCASE",
            "lowercase",
            "First letter upper on each sentence",
            "First Letter Upper On Each Word"});
			this.numListBoxTextFormat.Location = new System.Drawing.Point(10, 210);
			this.numListBoxTextFormat.Name = "numListBoxTextFormat";
			this.numListBoxTextFormat.Size = new System.Drawing.Size(156, 69);
			this.numListBoxTextFormat.TabIndex = 29;
			this.numListBoxTextFormat.SelectedIndexChanged += new System.EventHandler(this.numListBoxTextFormat_SelectedIndexChanged);
			// 
			// numLabelTextFormat
			// 
			this.numLabelTextFormat.AutoSize = true;
			this.numLabelTextFormat.Location = new System.Drawing.Point(9, 194);
			this.numLabelTextFormat.Name = "numLabelTextFormat";
			this.numLabelTextFormat.Size = new System.Drawing.Size(66, 13);
			this.numLabelTextFormat.TabIndex = 30;
			this.numLabelTextFormat.Text = "Text Format";
			// 
			// numUnitCheckBox
			// 
			this.numUnitCheckBox.AutoSize = true;
			this.numUnitCheckBox.Location = new System.Drawing.Point(12, 124);
			this.numUnitCheckBox.Name = "numUnitCheckBox";
			this.numUnitCheckBox.Size = new System.Drawing.Size(73, 17);
			this.numUnitCheckBox.TabIndex = 31;
			this.numUnitCheckBox.Text = "Show Unit";
			this.numUnitCheckBox.UseVisualStyleBackColor = true;
			this.numUnitCheckBox.CheckedChanged += new System.EventHandler(this.numUnitCheckBox_CheckedChanged);
			// 
			// FieldPropertiesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(183, 324);
			this.Controls.Add(this.numUnitCheckBox);
			this.Controls.Add(this.numLabelTextFormat);
			this.Controls.Add(this.numListBoxTextFormat);
			this.Controls.Add(this.numLabelDateTimeFormat);
			this.Controls.Add(this.numTextNumberFormat);
			this.Controls.Add(this.numLabelNumberFormat);
			this.Controls.Add(this.numTextDateTimeFormat);
			this.Controls.Add(this.numButtonCancel);
			this.Controls.Add(this.numButtonOK);
			this.Controls.Add(this.numLabelPreview);
			this.Controls.Add(this.numLabelValue);
			this.Controls.Add(this.numLabelFieldName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FieldPropertiesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit Formatting Properties";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion
	}
}
