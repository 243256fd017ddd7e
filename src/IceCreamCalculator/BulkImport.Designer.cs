using System.ComponentModel;

namespace IceCreamCalculator;

/// <summary>
/// Represents a <see cref="Form"/> that allows to import ingredients from clipboard.
/// </summary>
/// <seealso cref="System.Windows.Forms.Form" />
public partial class BulkImport
{
    private IContainer components = null;

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and
    /// unmanaged resources; <c>false</c> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components is not null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        ComponentResourceManager resources = new(typeof(BulkImport));
        DataGridViewCellStyle dataGridViewCellStyle1 = new();
        DataGridViewCellStyle dataGridViewCellStyle2 = new();
        this.panel1 = new Panel();
        this.txtStatus = new TextBox();
        this.btnFromClipboard = new Button();
        this.panel2 = new Panel();
        this.btnBulkPreview = new Button();
        this.button2 = new Button();
        this.btnOk = new Button();
        this.grIngredients = new DataGridView();
        this.panel1.SuspendLayout();
        this.panel2.SuspendLayout();
        ((ISupportInitialize)this.grIngredients).BeginInit();
        this.SuspendLayout();
        this.panel1.Controls.Add(this.txtStatus);
        this.panel1.Controls.Add(this.btnFromClipboard);
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        resources.ApplyResources(this.txtStatus, "txtStatus");
        this.txtStatus.Name = "txtStatus";
        this.txtStatus.ReadOnly = true;
        resources.ApplyResources(this.btnFromClipboard, "btnFromClipboard");
        this.btnFromClipboard.Name = "btnFromClipboard";
        this.btnFromClipboard.UseVisualStyleBackColor = true;
        this.btnFromClipboard.Click += this.btnFromClipboard_Click;
        this.panel2.Controls.Add(this.btnBulkPreview);
        this.panel2.Controls.Add(this.button2);
        this.panel2.Controls.Add(this.btnOk);
        resources.ApplyResources(this.panel2, "panel2");
        this.panel2.Name = "panel2";
        this.btnBulkPreview.BackColor = Color.LightGreen;
        resources.ApplyResources(this.btnBulkPreview, "btnBulkPreview");
        this.btnBulkPreview.Name = "btnBulkPreview";
        this.btnBulkPreview.UseVisualStyleBackColor = false;
        this.btnBulkPreview.Click += this.btnBulkPreview_Click;
        resources.ApplyResources(this.button2, "button2");
        this.button2.DialogResult = DialogResult.Cancel;
        this.button2.Name = "button2";
        this.button2.UseVisualStyleBackColor = true;
        resources.ApplyResources(this.btnOk, "btnOk");
        this.btnOk.DialogResult = DialogResult.OK;
        this.btnOk.Name = "btnOk";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += this.btnOk_Click;
        this.grIngredients.AllowUserToAddRows = false;
        this.grIngredients.AllowUserToDeleteRows = false;
        this.grIngredients.AllowUserToResizeRows = false;
        dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
        this.grIngredients.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = Color.Azure;
        dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
        dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
        this.grIngredients.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
        resources.ApplyResources(this.grIngredients, "grIngredients");
        this.grIngredients.EditMode = DataGridViewEditMode.EditOnEnter;
        this.grIngredients.EnableHeadersVisualStyles = false;
        this.grIngredients.Name = "grIngredients";
        this.grIngredients.ReadOnly = true;
        this.grIngredients.RowHeadersVisible = false;
        this.grIngredients.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
        this.grIngredients.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.grIngredients.ShowEditingIcon = false;
        this.grIngredients.CellClick += this.grIngredients_ColumnHeaderMouseClick;
        this.grIngredients.CellDoubleClick += this.grIngredients_ColumnHeaderMouseDoubleClick;
        this.AcceptButton = this.btnOk;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.button2;
        this.Controls.Add(this.grIngredients);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.panel1);
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "BulkImport";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.WindowState = FormWindowState.Maximized;
        this.HelpButtonClicked += this.button2_HelpButtonClicked;
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.panel2.ResumeLayout(false);
        ((ISupportInitialize)this.grIngredients).EndInit();
        this.ResumeLayout(false);
    }

    private Panel panel1;
    private Panel panel2;
    private Button btnFromClipboard;
    private DataGridView grIngredients;
    private Button button2;
    private Button btnOk;
    private Button btnBulkPreview;
    private TextBox txtStatus;
}
