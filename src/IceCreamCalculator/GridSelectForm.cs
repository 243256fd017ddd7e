/*
 * Lets the user show or hide the columns of a DataGridView. Load lists the grid's columns sorted
 * by header text, checked by current visibility. The OK button's Click writes the check states
 * back to Visible, so Cancel changes nothing. Apply reports whether OK closed the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace IceCreamCalculator;

public partial class GridSelectForm : Form
{
    private DataGridView dataGridView;
    /// <summary>
    /// Entry i matches checked-list item i; the OK handler depends on this pairing.
    /// </summary>
    private List<DataGridViewColumn> listedColumns = new List<DataGridViewColumn>();
    public GridSelectForm(DataGridView g)
    {
        InitializeComponent();
        Translator.TranslateControl(this);
        dataGridView = g;
    }

    public static bool Apply(DataGridView g)
    {
        using (GridSelectForm f = new GridSelectForm(g))
        {
            if (f.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Wired to the OK button's Click, not to form closing.
    /// </summary>
    void GridSelectForm_FormClosed(object sender, EventArgs e)
    {
        for (int i = 0; i < checkedListView.Items.Count; i++)
        {
            listedColumns[i].Visible = checkedListView.GetItemChecked(i);
        }
    }

    private void GridSelectForm_Load(object sender, EventArgs e)
    {
        checkedListView.Items.Clear();
        var l1 = new List<DataGridViewColumn>();

        foreach (DataGridViewColumn ch in dataGridView.Columns)
        {
            // The translation is written onto the grid's own columns and stays after the dialog
            // closes.
            ch.HeaderText = Translator.GetString(ch.HeaderText);
            l1.Add(ch);
        }

        l1.Sort(delegate (DataGridViewColumn a, DataGridViewColumn b)
        {
            return a.HeaderText.CompareTo(b.HeaderText);
        });

        foreach (DataGridViewColumn ch in l1)
        {
            if (ch.ToolTipText != string.Empty)
            {
                checkedListView.Items.Add(ch.HeaderText + " (" +
                    ch.ToolTipText + ")", ch.Visible);
            }
            else
            {
                checkedListView.Items.Add(ch.HeaderText,
                ch.Visible);
            }
            listedColumns.Add(ch);
        }
    }

    private void GridSelectForm_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
        e.Cancel = true;
        ICEAPI.ProcessStart(MetaConsts.HelpUrl, string.Empty);
    }
}
