using System.ComponentModel;

namespace IceCreamCalculator;

/// <summary>
/// The dialog box for choosing a <see 
/// cref="GContainer"/> object.
/// </summary>
public class SelectContainerForm : Form
{
    IContainer components;

    /// <summary>
    /// Gets or sets the selected container.
    /// </summary>
    /// <value>The selected container.</value>
    public GContainer? SelectedContainer;

    /// <summary> 
    /// Initializes a new instance of the 
    /// <see cref="SelectContainerForm"/> class.
    /// </summary>
    /// <param name="location">The form location.</param>
    public SelectContainerForm(Point location)
    {
        InitializeComponent();

        // Takes effect because InitializeComponent sets StartPosition to Manual.
        Location = location;
    }

    /// <summary>
    /// Creates specified window and shows it as dialog. 
    /// </summary>
    /// <param name="location">The form location.</param>
    /// <returns>Selected container. Can be null.</returns>
    public static GContainer? Apply(Point location)
    {
        using SelectContainerForm dlg = new(location);
        // Any close other than a button press returns null.
        if (dlg.ShowDialog() == DialogResult.OK)
            return dlg.SelectedContainer;
        return null;
    }

    /// <summary>
    /// The two system containers are added first, so they always head the list.
    /// </summary>
    void SelectContainerForm_Load(object? sender, EventArgs e)
    {
        /* Add system containers */
        AddContainer(new GContainerInput(
            Program.EmptyString, 200, 100, 10, 10, Program.EmptyString));

        AddContainer(new GContainerAction(
            Program.EmptyString, 200, 100, 300, 10, Program.EmptyString));

        /* Add containers from the database. */
        foreach (GContainer container in ICEAPI.Containers)
            AddContainer(container);
    }

    void AddContainer(GContainer container)
    {
        var b = new Button
        {
            Text = container.Name,
            Dock = DockStyle.Top,
            MinimumSize = new Size(100, 50),
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Tag = container
        };

        // Everything that is not a GContainerInput gets the action image, database containers
        // included.
        if (container is GContainerInput)
            b.Image = Resources.Down;
        else
            b.Image = Resources.Action;

        b.MouseDown += Button_MouseDown;
        Controls.Add(b);
        // Docked controls lay out from the back of the z-order. Bringing each new button to the
        // front therefore places it below the earlier ones, so the list reads top-down in the
        // order added.
        b.BringToFront();
    }

    /// <summary>
    /// Any mouse button selects on press, and setting DialogResult closes the modal dialog.
    /// </summary>
    void Button_MouseDown(object? sender, MouseEventArgs e)
    {
        var b = sender as Button;
        // Buttons without a GContainer tag are ignored, and the dialog stays open.
        if (b is null || b.Tag is null)
            return;

        var container = b.Tag as GContainer;

        if (container is null)
            return;

        SelectedContainer = container;

        DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Releases the unmanaged resources used by the Windows.Forms.Form and
    /// its child controls and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">If <span>true</span> releases both
    /// managed and unmanaged resources; <span>false</span> releases only
    /// unmanaged resources.</param>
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
        SuspendLayout();
        // 
        // SelectContainerForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        ClientSize = new Size(247, 453);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = ScanProductTexts.SelectContainerForm;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        Text = ScanProductTexts.SelectContainer;
        Load += SelectContainerForm_Load;
        ResumeLayout(false);
    }
}
