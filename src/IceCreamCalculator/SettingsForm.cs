/*
 * Builds the settings dialog tab by tab. Page starts a tab, and each CheckRow, TextRow, NumberRow
 * or ComboRow adds a control to that tab and queues an action that copies the control's value into
 * an ICCForm static. The queued actions run only in OkClick, after every number box has validated,
 * so Cancel or a failed validation leaves all settings as they were. The PIN box differs in
 * timing: ticking it asks for a PIN at once, but the PIN is stored only on OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // The program's settings (ICCForm statics), taken on OK. The main window writes them to ICEAPI.SettingsFileName()
  // when it closes (ICCForm.Files CloseForm1) and reads them at the next start (ICCForm.Load Form1_Load, ICCForm()).
  // Each control is named after the setting it holds.
  public class SettingsForm : Form
  {
    private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
    /// <summary>
    /// Filled in construction order; OkClick runs the actions in that same order.
    /// </summary>
    private readonly List<Action> apply = new List<Action>();
    /// <summary>
    /// The tab that rows are currently added to; each Page call replaces it, so rows belong to the
    /// most recent Page call.
    /// </summary>
    private TableLayoutPanel page;
    /// <summary>
    /// Starts as the stored PIN and is replaced by whatever SetPINForm returns when the PIN box is
    /// ticked.
    /// </summary>
    private string pin = ICCForm.PINCode;

    public SettingsForm(Recipe recipe)
    {
      Text = LTF.Settings;
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = MinimizeBox = ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(560, 470);

      Page(LTF.General);
      // Index 0 is the empty language, shown as LTF.Default; the rest are the translation file's
      // sections, so combo index i maps back to languages[i].
      var languages = new List<string> { "" };
      languages.AddRange(Translator.GetFullDatabase().Keys);
      // -1 when the stored language is not in the file; Math.Max below turns that into the Default
      // entry.
      int li = languages.FindIndex(l => string.Equals(l, ICCForm.Language, StringComparison.OrdinalIgnoreCase));
      var names = new List<string>(languages);
      names[0] = LTF.Default;
      ComboRow("Language", LTF.Language, names, Math.Max(0, li), i => ICCForm.Language = languages[i]);
      TextRow("UserName", LTF.UserName, ICCForm.UserName, v => ICCForm.UserName = v.Trim());
      TextRow("GPTModel", "GPT model", ICCForm.GPTModel, v => ICCForm.GPTModel = v.Trim());
      CheckRow("LoadLast", "Open the last recipe at start", ICCForm.LoadLast, v => ICCForm.LoadLast = v);
      CheckRow("TranslateIngredients", "Translate ingredients", ICCForm.TranslateIngredients, v => ICCForm.TranslateIngredients = v);
      CheckRow("ShowLockedWarning", "Warn when a recipe is locked", ICCForm.ShowLockedWarning, v => ICCForm.ShowLockedWarning = v);
      CheckRow("EnableScripts", "Run the data script (" + Path.GetFileName(ICEAPI.LUADataScript()) + ")", ICCForm.EnableScripts, v => ICCForm.EnableScripts = v);
      // the main window's optional buttons (ICCForm InitButtons)
      CheckRow("ShowBtnOverrun", "Show button: " + baa.bgt.NL(), ICCForm.ShowBtnOverrun, v => ICCForm.ShowBtnOverrun = v);
      CheckRow("ShowBtnPlanning", "Show button: " + baa.bgt.rz(), ICCForm.ShowBtnPlanning, v => ICCForm.ShowBtnPlanning = v);
      CheckRow("ShowBtnProduce", "Show button: " + baa.bgt.se(), ICCForm.ShowBtnProduce, v => ICCForm.ShowBtnProduce = v);
      CheckRow("ShowBtnMilkCream", "Show button: " + baa.bgt.sg(), ICCForm.ShowBtnMilkCream, v => ICCForm.ShowBtnMilkCream = v);
      CheckRow("ShowBtnRating", "Show button: " + baa.bgt.So(), ICCForm.ShowBtnRating, v => ICCForm.ShowBtnRating = v);

      Page("Units");
      ComboRow("Celsius", "Temperature", new List<string> { "°C", "°F" }, ICCForm.Celsius ? 0 : 1, i => ICCForm.Celsius = i == 0);
      // Unit names for the combo; the factor in each pair's Value converts the mix volume for
      // display.
      var units = ICCForm.VolumeUnits.ConvertAll(u => u.Key);
      // With no recipe the mix is 0, and ShowMix shows nothing.
      double mix = recipe == null ? 0 : recipe.VolumeMix;
      // Math.Min moves a stored index that is past the end of the list onto the last unit; with no
      // units the index is -1, and ComboRow's apply step then skips the setter.
      var volume = ComboRow("VolumeIdx", LTF.Volume, units, Math.Min(ICCForm.VolumeIdx, units.Count - 1), i => ICCForm.VolumeIdx = i);
      Label mixVolume = Row(LTF.MixVolume, new Label { AutoSize = true });
      // the current recipe's mix in the chosen unit
      void ShowMix() => mixVolume.Text = recipe == null || volume.SelectedIndex < 0 ? "" :
        (mix * ICCForm.VolumeUnits[volume.SelectedIndex].Value).ToString("0.##", CultureInfo.InvariantCulture) + " " + units[volume.SelectedIndex];
      // The figure is recomputed on every unit change, before OK: a mix of 1.2 with a factor of
      // 1000 shows "1200" followed by the unit name.
      volume.SelectedIndexChanged += (s, e) => ShowMix();
      ShowMix();
      NumberRow("NutrientsPer", LTF.Nutrients + " " + LTF.Per + " (g)", ICCForm.NutrientsPer, v => ICCForm.NutrientsPer = v);
      NumberRow("EggWeight", LTF.Egg + " (g)", ICCForm.EggWeight, v => ICCForm.EggWeight = v);
      CheckRow("CarbsUS", LTF.Carbohydrates + " (US)", ICCForm.CarbsUS, v => ICCForm.CarbsUS = v);

      Page(LTF.Recipe);
      NumberRow("GlobalOverrun", LTF.Overrun + " %", ICCForm.GlobalOverrun, v => ICCForm.GlobalOverrun = v);
      CheckRow("AdjustWithOverrun", "Adjust with overrun", ICCForm.AdjustWithOverrun, v => ICCForm.AdjustWithOverrun = v);
      NumberRow("ServingTempIceCream", LTF.ServingTemp + " " + LTF.IceCream, ICCForm.ServingTempIceCream, v => ICCForm.ServingTempIceCream = v);
      NumberRow("ServingTempGelato", LTF.ServingTempGelato, ICCForm.ServingTempGelato, v => ICCForm.ServingTempGelato = v);
      // The cast drops the fraction: 12.7 is stored as 12.
      NumberRow("MaxRows", "Max rows", ICCForm.MaxRows, v => ICCForm.MaxRows = (int)v);
      CheckRow("ShowChartPanel", "Show chart panel", ICCForm.ShowChartPanel, v => ICCForm.ShowChartPanel = v);

      Page(LTF.User);
      string[] user = { ICCForm.User1, ICCForm.User2, ICCForm.User3, ICCForm.User4, ICCForm.User5, ICCForm.User6 };
      Action<string>[] setUser = { v => ICCForm.User1 = v, v => ICCForm.User2 = v, v => ICCForm.User3 = v, v => ICCForm.User4 = v, v => ICCForm.User5 = v, v => ICCForm.User6 = v };
      // Six User boxes, each paired with the setter at the same index in setUser.
      for (int k = 0; k < 6; k++)
        TextRow("User" + (k + 1), "User" + (k + 1), user[k], setUser[k]);

      Page(LTF.Data);
      TextBox folder = TextRow("DataFolder", "Data folder", ICCForm.DataFolder, v =>
      {
        // Compared after trimming, so added spaces alone do not count as a change; only a real
        // change shows the restart notice, which appears when OK is pressed.
        if (v.Trim() != ICCForm.DataFolder)
        {
          ICCForm.DataFolder = v.Trim();
          MessageBox.Show(LTF.SystemNeedsRestart, LTF.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      });
      Browse(folder);
      CheckRow("DataSameAsExe", "The data folder is the program's folder", ICCForm.DataSameAsExe, v => ICCForm.DataSameAsExe = v);
      // Read-only display of the database connection; it queues no apply action, so it never
      // changes a setting.
      Row(LTF.Database, new TextBox { Name = "DatabaseFile", Text = ICEAPI.ConnectionString(), ReadOnly = true, Width = 330 });
      CheckRow("AutomaticBackups", "Automatic backups", ICCForm.AutomaticBackups, v => ICCForm.AutomaticBackups = v);
      Browse(TextRow("BackupFolder", "Backup folder", ICCForm.BackupFolder, v => ICCForm.BackupFolder = v.Trim()));
      // On OK the PIN becomes the one entered, or empty when the box is unticked.
      CheckBox usePIN = CheckRow("UsePIN", "Use PIN", ICCForm.UsePIN, v => { ICCForm.UsePIN = v; ICCForm.PINCode = v ? pin : ""; });
      usePIN.CheckedChanged += (s, e) =>
      {
        // Asks for the PIN as soon as the box is ticked; any answer not exactly 4 characters long
        // unticks the box again, which raises this handler once more but does nothing while
        // unchecked.
        if (usePIN.Checked && (pin = SetPINForm.Apply()).Length != 4)
          usePIN.Checked = false;
      };

      // A click on a button with a DialogResult sets the form's DialogResult before the Click
      // handlers run, which is why OkClick can still cancel the closing.
      Button ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK };
      Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
      ok.Click += OkClick;
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
      // Right-to-left flow puts Cancel at the right edge and OK to its left.
      buttons.Controls.AddRange(new Control[] { cancel, ok });
      Controls.Add(tabs);
      Controls.Add(buttons);
      AcceptButton = ok;
      CancelButton = cancel;
      // Runs after all controls exist, so tab titles, captions and button texts are translated;
      // combo items are left as they are.
      Translator.TranslateControl(this);
    }

    public static bool Apply(Recipe recipe)
    {
      // True only when the dialog closed with OK, that is, after the settings were copied.
      using (var form = new SettingsForm(recipe))
        return form.ShowDialog() == DialogResult.OK;
    }

    /// <summary>
    /// A null recipe passes null on, which leaves the mix volume blank.
    /// </summary>
    public static bool Apply(Recipe2 recipe) => Apply(recipe?.ToRecipe());

    private void OkClick(object sender, EventArgs e)
    {
      // ValidateChildren raises Validating on each number box; if any box refuses its text,
      // DialogResult None keeps the dialog open and nothing is applied.
      if (!ValidateChildren())
      {
        DialogResult = DialogResult.None;
        return;
      }
      foreach (Action a in apply)
        a();
    }

    private void Page(string caption)
    {
      // Two columns: the caption on the left and the control on the right; AutoScroll lets long
      // pages scroll.
      page = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(6) };
      var tab = new TabPage(caption);
      tab.Controls.Add(page);
      tabs.TabPages.Add(tab);
    }

    private T Row<T>(string caption, T control) where T : Control
    {
      page.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
      page.Controls.Add(control);
      return control;
    }

    private CheckBox CheckRow(string name, string caption, bool value, Action<bool> set)
    {
      var c = new CheckBox { Name = name, Text = caption, Checked = value, AutoSize = true };
      page.Controls.Add(c);
      // Spans both columns because the check box carries its own caption.
      page.SetColumnSpan(c, 2);
      apply.Add(() => set(c.Checked));
      return c;
    }

    private TextBox TextRow(string name, string caption, string value, Action<string> set)
    {
      var t = Row(caption, new TextBox { Name = name, Text = value, Width = 330 });
      // The setter gets the raw text; callers that need trimming do it themselves.
      apply.Add(() => set(t.Text));
      return t;
    }

    private TextBox NumberRow(string name, string caption, double value, Action<double> set)
    {
      // Invariant format with up to three decimals, so 2.5000 shows as "2.5" and the text reads
      // the same in any system culture.
      var t = Row(caption, new TextBox { Name = name, Text = value.ToString("0.###", CultureInfo.InvariantCulture), Width = 100 });
      t.Validating += (s, e) => ICEAPI.ValidateDouble(s, e);
      // Read back through ICEAPI.GetWeight when OK runs, after Validating has accepted the text.
      apply.Add(() => set(ICEAPI.GetWeight(t.Text)));
      return t;
    }

    private ComboBox ComboRow(string name, string caption, List<string> items, int index, Action<int> set)
    {
      var c = Row(caption, new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 });
      c.Items.AddRange(items.ToArray());
      c.SelectedIndex = index;
      // An index of -1 (nothing selected) leaves the setting unchanged.
      apply.Add(() => { if (c.SelectedIndex >= 0) set(c.SelectedIndex); });
      return c;
    }

    // a "..." button under a folder box
    private void Browse(TextBox box)
    {
      var b = new Button { Text = "...", Width = 30 };
      b.Click += (s, e) =>
      {
        // Opens at the folder typed in the box; the box changes only when the user confirms a
        // folder, and the setting itself changes only on OK.
        using (var d = new FolderBrowserDialog { SelectedPath = box.Text })
          if (d.ShowDialog(this) == DialogResult.OK)
            box.Text = d.SelectedPath;
      };
      // The empty label fills the caption column, so the button lands in the right column under
      // the folder box.
      page.Controls.Add(new Label());
      page.Controls.Add(b);
    }
  }
}
