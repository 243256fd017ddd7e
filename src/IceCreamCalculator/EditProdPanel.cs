/*
 * The dialog shows the production's fields at a given screen point. On OK, Apply writes the edited
 * date, weight and note back and saves them, and if Produced was newly ticked it then opens
 * CloseProductionForm with the production's recipe. Delete removes the record immediately after
 * confirmation and ends the dialog with OK, so Apply reports deleted without saving.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace IceCreamCalculator
{
  // a planned production edited where it was clicked: date, weight, note; deleted, or closed as produced (CloseProductionForm).
  // readOnly only shows it. Returns true when it was saved or deleted.
  public class EditProdPanel : Form
  {
    Production p;
    DateTimePicker date = new DateTimePicker { Location = new Point(100, 36), Width = 200 };
    TextBox weight = new TextBox { Location = new Point(100, 64), Width = 200 };
    TextBox note = new TextBox { Location = new Point(100, 92), Width = 200 };
    CheckBox produced = new CheckBox { Location = new Point(100, 120), AutoSize = true };
    bool deleted;

    public EditProdPanel(Production p, Point pos, bool readOnly)
    {
      this.p = p;
      Text = p.Name;
      FormBorderStyle = FormBorderStyle.FixedToolWindow;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.Manual;
      Location = pos;
      ClientSize = new Size(312, 182);
      date.Value = p.date;
      weight.Text = p.weight.ToString(ICEAPI.DoubleToStrFormat, CultureInfo.InvariantCulture);
      weight.Validating += (s, e) => ICEAPI.ValidateNumeric(s, e);
      note.Text = p.info;
      produced.Text = LTF.Produced;
      produced.Checked = p.produced > 0;
      // Produced can be ticked only on an editable production that is not yet produced and has a
      // recipe; once produced, it is shown checked and disabled.
      produced.Enabled = !readOnly && p.produced <= 0 && p.r != null;
      date.Enabled = weight.Enabled = note.Enabled = !readOnly;
      // In read-only mode OK and Delete are hidden, leaving Cancel as the only button.
      Button ok = new Button { Text = LTF.OK, DialogResult = DialogResult.OK, Location = new Point(68, 148), Visible = !readOnly };
      Button cancel = new Button { Text = Translator._("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(149, 148) };
      Button delete = new Button { Text = LTF.Delete, Location = new Point(230, 148), Visible = !readOnly };
      delete.Click += DeleteClick;
      Controls.AddRange(new Control[] { new Label { Text = p.Info2(), Location = new Point(8, 8), Size = new Size(296, 24) },
        new Label { Text = LTF.Date, Location = new Point(8, 39), AutoSize = true }, date,
        new Label { Text = LTF.Weight + " (g)", Location = new Point(8, 67), AutoSize = true }, weight,
        new Label { Text = LTF.Note, Location = new Point(8, 95), AutoSize = true }, note, produced, ok, cancel, delete });
      AcceptButton = ok;
      CancelButton = cancel;
    }

    void DeleteClick(object sender, System.EventArgs e)
    {
      if (MessageBox.Show(LTF.AreYouSureQ, LTF.Delete, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
        return;
      p.DeleteSQL();
      deleted = true;
      // Setting DialogResult closes the modal dialog, and the deleted flag tells Apply to skip
      // saving.
      DialogResult = DialogResult.OK;
    }

    public static bool Apply(Production p, Point pos, out bool deleted, bool readOnly)
    {
      using (EditProdPanel f = new EditProdPanel(p, pos, readOnly))
      {
        // Set before ShowDialog so that the out value is assigned on every path.
        deleted = false;
        if (f.ShowDialog() != DialogResult.OK)
          return false;
        deleted = f.deleted;
        if (deleted)
          return true;
        p.date = f.date.Value;
        p.weight = ICEAPI.GetWeight(f.weight.Text);
        p.info = f.note.Text;
        p.Save();
        // p.produced is checked again so that an already produced record is not closed twice. This
        // runs after Save, so the edited values are stored first.
        if (f.produced.Checked && p.produced <= 0)
          CloseProductionForm.Apply(p.GetRecipe(), p);
        return true;
      }
    }
  }
}
