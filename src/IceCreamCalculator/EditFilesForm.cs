/*
 * A dialog over a caller's list of file paths that edits that list directly. Each add or remove
 * changes both the list and the list box, which are kept in the same order so that their indices
 * match.
 */
namespace IceCreamCalculator
{
  // the files (data sheets, pictures...) kept with an ingredient: add, open, remove; the list is changed in place
  public class EditFilesForm : Form
  {
    readonly List<string> files;
    readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };

    EditFilesForm(List<string> files)
    {
      this.files = files;
      Text = LTF.File;
      ClientSize = new Size(460, 260);
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = MaximizeBox = ShowInTaskbar = false;
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, Padding = new Padding(6) };
      var add = new Button { Text = LTF.Add + "..." };
      var open = new Button { Text = LTF.Open };
      var remove = new Button { Text = LTF.Delete };
      var close = new Button { Text = LTF.Close, DialogResult = DialogResult.OK };
      add.Click += (s, e) => AddFile();
      // Opens the selected path through ICEAPI.ProcessStart; nothing happens when nothing is
      // selected.
      open.Click += (s, e) => { if (list.SelectedItem != null) ICEAPI.ProcessStart(list.SelectedItem.ToString()); };
      list.DoubleClick += (s, e) => open.PerformClick();
      remove.Click += (s, e) =>
      {
        if (list.SelectedIndex < 0) return;
        // The same index works for both because they hold the same items in the same order.
        files.RemoveAt(list.SelectedIndex);
        list.Items.RemoveAt(list.SelectedIndex);
      };
      buttons.Controls.AddRange(new Control[] { add, open, remove, close });
      Controls.Add(list);
      Controls.Add(buttons);
      // Close is also the cancel button, so Esc closes the dialog. Apply ignores the result,
      // because every change has already been made to the list.
      CancelButton = close;
      list.Items.AddRange(files.ToArray());
      Translator.TranslateControl(this);
    }

    void AddFile()
    {
      using (var d = new OpenFileDialog { Multiselect = true })
      {
        if (d.ShowDialog() != DialogResult.OK) return;
        // Paths already in the list are skipped, compared as exact strings.
        foreach (string f in d.FileNames.Where(f => !files.Contains(f)))
        {
          files.Add(f);
          list.Items.Add(f);
        }
      }
    }

    public static void Apply(List<string> files)
    {
      using (var f = new EditFilesForm(files))
        f.ShowDialog();
    }
  }
}
