using System.Windows.Forms;

namespace IceCreamCalculator;

partial class GridSelectForm
{
    private System.ComponentModel.IContainer components = null;
    private CheckedListBox checkedListView;
    private Button okButton;
    private Button cancelButton;
    private Label infoLabel;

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridSelectForm));
        checkedListView = new CheckedListBox();
        okButton = new Button();
        cancelButton = new Button();
        infoLabel = new Label();
        SuspendLayout();
        // 
        // checkedListView
        // 
        resources.ApplyResources(checkedListView, "checkedListView");
        checkedListView.CheckOnClick = true;
        checkedListView.FormattingEnabled = true;
        checkedListView.Items.AddRange(new object[] {
            resources.GetString("checkedListView.Items"),
            resources.GetString("checkedListView.Items1"),
            resources.GetString("checkedListView.Items2"),
            resources.GetString("checkedListView.Items3"),
            resources.GetString("checkedListView.Items4"),
            resources.GetString("checkedListView.Items5"),
            resources.GetString("checkedListView.Items6"),
            resources.GetString("checkedListView.Items7"),
            resources.GetString("checkedListView.Items8"),
            resources.GetString("checkedListView.Items9"),
            resources.GetString("checkedListView.Items10"),
            resources.GetString("checkedListView.Items11"),
            resources.GetString("checkedListView.Items12"),
            resources.GetString("checkedListView.Items13"),
            resources.GetString("checkedListView.Items14"),
            resources.GetString("checkedListView.Items15"),
            resources.GetString("checkedListView.Items16"),
            resources.GetString("checkedListView.Items17"),
            resources.GetString("checkedListView.Items18"),
            resources.GetString("checkedListView.Items19"),
            resources.GetString("checkedListView.Items20"),
            resources.GetString("checkedListView.Items21"),
            resources.GetString("checkedListView.Items22"),
            resources.GetString("checkedListView.Items23"),
            resources.GetString("checkedListView.Items24"),
            resources.GetString("checkedListView.Items25")});
        checkedListView.MultiColumn = true;
        checkedListView.Name = "checkedListView";
        // 
        // okButton
        // 
        resources.ApplyResources(okButton, "okButton");
        okButton.DialogResult = DialogResult.OK;
        okButton.Name = "okButton";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new System.EventHandler(GridSelectForm_FormClosed);
        // 
        // cancelButton
        // 
        resources.ApplyResources(cancelButton, "cancelButton");
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Name = "cancelButton";
        cancelButton.UseVisualStyleBackColor = true;
        // 
        // infoLabel
        // 
        resources.ApplyResources(infoLabel, "infoLabel");
        infoLabel.Name = "infoLabel";
        // 
        // GridSelectForm
        // 
        AcceptButton = okButton;
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        Controls.Add(infoLabel);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        Controls.Add(checkedListView);
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "GridSelectForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        HelpButtonClicked += new System.ComponentModel.CancelEventHandler(GridSelectForm_HelpButtonClicked);
        Load += new System.EventHandler(GridSelectForm_Load);
        ResumeLayout(false);
        PerformLayout();
    }
}
