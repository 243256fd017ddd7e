/*
 * Modal dialog that collects a name, an information text and a private flag before a Recipe2 is
 * stored. Apply shows the form and, on OK, returns tosave, a new Recipe2 built from the passed
 * one. That object carries the edited fields, the author from ICCForm.UserName and the current
 * time. On cancel, Apply returns null. The form itself writes nothing to a database.
 */
namespace IceCreamCalculator;

public class RegisterRecipe : System.Windows.Forms.Form
{

    private Recipe2 recipe2;
    /// <summary>
    /// Assigned only by BtnSave_Click after both checks pass, so it stays null unless the dialog
    /// closes through a valid save.
    /// </summary>
    public Recipe2 tosave;

    private IceCreamCalculator.Recipe2 CreateSaveVersion(Recipe2 r)
    {
        // The edits go onto dv, built with the Recipe2(Recipe2) constructor, not onto r itself.
        var dv = new Recipe2(r);
        dv.Name = txtName.Text;
        dv.Info = txtInfo.Text;
        dv.IsPrivate = cbPrivate.Checked;
        dv.Author = ICCForm.UserName;
        dv.Date = DateTime.Now;
        return dv;
    }

    private System.ComponentModel.IContainer? components;
    private System.Windows.Forms.TextBox txtName;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.TextBox txtInfo;
    private System.Windows.Forms.CheckBox cbPrivate;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.ToolTip toolTip2;

    public RegisterRecipe(Recipe2 r, bool update)
    {
        InitializeComponent();
        Translator.TranslateControl(this);
        recipe2 = r;
        txtName.Text = r.Name;
        txtInfo.Text = r.Info;
        cbPrivate.Checked = r.IsPrivate;
        // The update flag only changes the button caption; saving builds the same object either
        // way.
        if (update) btnSave.Text = LTF.Update; 
    }

    /// <summary>
    /// save recipe
    /// </summary>
    /// <param name="r">recipe which has to be saved persistently</param>
    /// <param name="update">
    /// true for updating an existing recipe, false for saving a new one to the database.
    /// </param>
    /// <returns>
    /// resulting recipe, null if save was aborted
    /// </returns>
    public static Recipe2? Apply(Recipe2 r, bool update)
    {
    using var frm = new RegisterRecipe(r, update);
        if (frm.ShowDialog() == DialogResult.OK)
            return frm.tosave;
        return null;
    }

    private void BtnSave_Click(object sender, EventArgs e)
    {
        if (this.txtName.Text.Trim() == "")
        {
            MessageBox.Show(LTF.YouMustENterARecipeName);
            // btnSave carries DialogResult.OK, so resetting the result to None keeps the dialog
            // open after a failed check.
            DialogResult = DialogResult.None;
            return;
        }
        // Saving is refused while no author name is set, because CreateSaveVersion copies it into
        // Author.
        if (ICCForm.UserName.Trim()=="")
        {
            MessageBox.Show(LTF.PleaseEnterAuthorName);
            DialogResult = DialogResult.None;
            return;
        }
        tosave = CreateSaveVersion(recipe2);
    }

    private void ToolTip2_Popup(object? sender, PopupEventArgs e)
    {
        // The handler detaches itself while it replaces the tooltip with its translated text, then
        // attaches again for later popups.
        toolTip2.Popup -= ToolTip2_Popup;

        toolTip2.SetToolTip(e.AssociatedControl!, Translator.GetString(toolTip2.GetToolTip(e.AssociatedControl)));

        toolTip2.Popup += ToolTip2_Popup;
    }

    private void RegisterRecipe_HelpButtonClicked(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // Setting Cancel stops the default help handling of the title-bar button before the
        // external link opens.
        e.Cancel = true;
        ICEAPI.ProcessStart(ResultsPanelTexts.BetrugsGemeinschaftOnline, "");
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
        components = new System.ComponentModel.Container();
        txtName = new System.Windows.Forms.TextBox();
        label2 = new System.Windows.Forms.Label();
        label3 = new System.Windows.Forms.Label();
        txtInfo = new System.Windows.Forms.TextBox();
        cbPrivate = new System.Windows.Forms.CheckBox();
        btnSave = new System.Windows.Forms.Button();
        btnCancel = new System.Windows.Forms.Button();
        toolTip2 = new System.Windows.Forms.ToolTip(components);
        SuspendLayout();
        // 
        // txtName
        // 
        txtName.Location = new System.Drawing.Point(13, 35);
        txtName.Name = "txtName";
        txtName.Size = new System.Drawing.Size(304, 20);
        txtName.TabIndex = 0;
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new System.Drawing.Point(13, 17);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(70, 13);
        label2.TabIndex = 1;
        label2.Text = "Recipe name:";
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new System.Drawing.Point(13, 64);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(60, 13);
        label3.TabIndex = 3;
        label3.Text = "Information:";
        // 
        // txtInfo
        // 
        txtInfo.Location = new System.Drawing.Point(13, 82);
        txtInfo.Multiline = true;
        txtInfo.Name = "txtInfo";
        txtInfo.Size = new System.Drawing.Size(304, 95);
        txtInfo.TabIndex = 2;
        // 
        // cbPrivate
        // 
        cbPrivate.AutoSize = true;
        cbPrivate.Location = new System.Drawing.Point(16, 184);
        cbPrivate.Name = "cbPrivate";
        cbPrivate.Size = new System.Drawing.Size(59, 17);
        cbPrivate.TabIndex = 4;
        cbPrivate.Text = "Private";
        toolTip2.SetToolTip(cbPrivate, "Private recipes are not shared");
        cbPrivate.UseVisualStyleBackColor = true;
        // 
        // btnSave
        // 
        btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
        btnSave.Location = new System.Drawing.Point(48, 213);
        btnSave.Name = "btnSave";
        btnSave.Size = new System.Drawing.Size(114, 23);
        btnSave.TabIndex = 5;
        btnSave.Text = "Save recipe";
        toolTip2.SetToolTip(btnSave, "Save the recipe");
        btnSave.UseVisualStyleBackColor = true;
        btnSave.Click += BtnSave_Click;
        // 
        // btnCancel
        // 
        btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        btnCancel.Location = new System.Drawing.Point(169, 213);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(75, 23);
        btnCancel.TabIndex = 6;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        // 
        // toolTip2
        // 
        toolTip2.Popup += ToolTip2_Popup;
        // 
        // RegisterRecipe
        // 
        AcceptButton = btnSave;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new System.Drawing.Size(330, 247);
        Controls.Add(btnCancel);
        Controls.Add(btnSave);
        Controls.Add(cbPrivate);
        Controls.Add(label3);
        Controls.Add(txtInfo);
        Controls.Add(label2);
        Controls.Add(txtName);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "RegisterRecipe";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "Save recipe";
        HelpButtonClicked += RegisterRecipe_HelpButtonClicked;
        ResumeLayout(false);
        PerformLayout();
    }
}
