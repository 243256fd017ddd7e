using System.ComponentModel;

namespace IceCreamCalculator;

public class ScanProductForm : Form
{
#pragma warning disable
    EditStocktakingForm prnt;
#pragma warning restore
    IContainer components;
    Button Cancel;
    TextBox UPCTextBox;

    /// <summary>
    /// Initializes a new instance of the <see 
    /// cref="ScanProductForm"/> class.
    /// </summary>
    /// <param name="prnt">
    /// The parent window.</param>
    public ScanProductForm(EditStocktakingForm prnt)
    {
        // Translation runs after InitializeComponent, so the controls already exist.
        InitializeComponent();

        Translator.TranslateControl(this);

        this.prnt = prnt;
    }

    /// <summary>
    /// Creates specified window and shows it as dialog.
    /// </summary>
    /// <param name="prnt">
    /// The parent window.</param>
    public static void Apply(EditStocktakingForm prnt)
    {
        using (ScanProductForm dlg = new(prnt))
        {
            dlg.ShowDialog();
        }
    }

    /// <summary>
    /// Handles the HelpButtonClicked event of the ScanProductForm control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">
    /// The CancelEventArgs instance containing the event data.</param>
    private void ScanProductForm_HelpButtonClicked(object sender,
        CancelEventArgs e)
    {
        // Cancelling stops the built-in help cursor mode; the stocktaking page opens instead.
        e.Cancel = true;
        ICEAPI.ProcessStart(ScanProductTexts.WikiStocktaking, Program.EmptyString);
    }

    void ScanProductForm_Load(object? sender, EventArgs e)
    {
        // Places the dialog 30 px above the parent's top-left corner and centered across it. A
        // parent 600 wide and a form 300 wide put X at parent left + 150.
        Point p = prnt.PointToScreen(new Point(0, 0));
        p.Y -= 30;
        p.X += (prnt.Width - Width) / 2;
        Location = p;
    }

    /// <summary>
    /// Handles the KeyDown event of the UPCTextBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The 
    /// <see cref="KeyEventArgs"/> instance containing the event data.
    /// </param>
    private void UPCTextBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode is Keys.Enter)
        {
            // Keeps Enter from reaching the text box, so no beep is made.
            e.SuppressKeyPress = true;
            // Enter and Validated both call ApplyBarcode. Because the text is cleared after the
            // first call, a second call sees an empty string and only refocuses.
            ApplyBarcode();
        }
    }

    /// <summary>
    /// Handles the Validated event of the UPCTextBox control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The 
    /// <see cref="EventArgs"/> instance containing the event data.
    /// </param>
    private void UPCTextBox_Validated(object? sender, EventArgs e) =>
        ApplyBarcode();

    /// <summary>
    /// Finds the product by the entered barcode on the UPC textbox 
    /// and adds it to the grid if it finds it.
    /// </summary>
    void ApplyBarcode()
    {
        string upc = UPCTextBox.Text.Trim();

        // Blank or whitespace input adds nothing; the box is cleared and keeps focus for the next
        // scan.
        if (upc == Program.EmptyString)
        {
            UPCTextBox.Text = Program.EmptyString;
            UPCTextBox.Focus();

            return;
        }

        var exists = false;

        // Exact, case-sensitive match; the first product with this UPC wins.
        foreach (Product product in ICEAPI.Products.Values)
        {
            if (product.UPC == upc)
            {
                exists = true;

                prnt.AddProduct(product);

                break;
            }
        }

        if (exists == false)
        {
            // An unknown barcode is saved as a new product with ID -1 and a placeholder name
            // before it is added to the grid.
            var product = new Product
            {
                ID = -1,
                UPC = upc,
                Name = ScanProductTexts.UnknownProduct
            };
            product.Save();

            prnt.AddProduct(product);
        }

        // Cleared and refocused so the next scan can follow at once.
        UPCTextBox.Text = Program.EmptyString;
        UPCTextBox.Focus();
    }

    /// <summary>
    /// Releases the unmanaged resources used by the Windows.Forms.Form and its
    /// child controls and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">If <span>true</span> releases both managed and 
    /// unmanaged resources; <span>false</span> releases only unmanaged 
    /// resources.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    void InitializeComponent()
    {
        ComponentResourceManager resources =
            new(typeof(ScanProductForm));
        Cancel = new Button();
        UPCTextBox = new TextBox();
        SuspendLayout();
        // 
        // Cancel
        // 
        Cancel.DialogResult = DialogResult.Cancel;
        resources.ApplyResources(Cancel, ScanProductTexts.Cancel);
        Cancel.Name = ScanProductTexts.Cancel;
        Cancel.TabStop = false;
        Cancel.UseVisualStyleBackColor = true;
        // 
        // UPCTextBox
        // 
        resources.ApplyResources(UPCTextBox, ScanProductTexts.UPCTextBox);
        UPCTextBox.Name = ScanProductTexts.UPCTextBox;
        UPCTextBox.KeyDown += UPCTextBox_KeyDown;
        UPCTextBox.Validated += UPCTextBox_Validated;
        // 
        // ScanProductForm
        // 
        resources.ApplyResources(this, ScanProductTexts.ScanProductTitle);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(Cancel);
        Controls.Add(UPCTextBox);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = ScanProductTexts.ScanProductForm;
        ShowIcon = false;
        ShowInTaskbar = false;
        HelpButtonClicked += ScanProductForm_HelpButtonClicked;
        Load += ScanProductForm_Load;
        ResumeLayout(false);
        PerformLayout();
    }
}
