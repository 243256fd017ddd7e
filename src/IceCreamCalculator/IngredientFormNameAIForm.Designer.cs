namespace IceCreamCalculator
{
	partial class IngredientFormNameAIForm
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IngredientFormNameAIForm));
			textBoxName = new System.Windows.Forms.TextBox();
			labelName = new System.Windows.Forms.Label();
			labelDescription = new System.Windows.Forms.Label();
			textBoxDescription = new System.Windows.Forms.TextBox();
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			labelLimit = new System.Windows.Forms.Label();
			textBoxLimit = new System.Windows.Forms.TextBox();
			SuspendLayout();
			// 
			// textBoxName
			// 
			resources.ApplyResources(textBoxName, "textBoxName");
			textBoxName.Name = "textBoxName";
			// 
			// labelName
			// 
			resources.ApplyResources(labelName, "labelName");
			labelName.Name = "labelName";
			// 
			// labelDescription
			// 
			resources.ApplyResources(labelDescription, "labelDescription");
			labelDescription.Name = "labelDescription";
			// 
			// textBoxDescription
			// 
			textBoxDescription.AcceptsReturn = true;
			resources.ApplyResources(textBoxDescription, "textBoxDescription");
			textBoxDescription.Name = "textBoxDescription";
			// 
			// buttonOK
			// 
			resources.ApplyResources(buttonOK, "buttonOK");
			buttonOK.Name = "buttonOK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += buttonOK_Click;
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// labelLimit
			// 
			resources.ApplyResources(labelLimit, "labelLimit");
			labelLimit.Name = "labelLimit";
			// 
			// textBoxLimit
			// 
			textBoxLimit.AcceptsReturn = true;
			resources.ApplyResources(textBoxLimit, "textBoxLimit");
			textBoxLimit.Name = "textBoxLimit";
			// 
			// IngredientFormNameAIForm
			// 
			AcceptButton = buttonOK;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(labelLimit);
			Controls.Add(textBoxLimit);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOK);
			Controls.Add(labelDescription);
			Controls.Add(textBoxDescription);
			Controls.Add(labelName);
			Controls.Add(textBoxName);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "IngredientFormNameAIForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			HelpButtonClicked += IngredientFormNameAIForm_HelpButtonClicked;
			ResumeLayout(false);
			PerformLayout();
		}

		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelLimit;
		private System.Windows.Forms.TextBox textBoxLimit;
	}
}
