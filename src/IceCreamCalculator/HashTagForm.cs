/*
 * Edits which tags belong to one or more tag lists at once, shown as a checked list of every tag
 * in the data store. A tag gets a check when every list holds it, no check when none does, and an
 * indeterminate mark when only some do. The lists are changed in place only when OK is pressed.
 * New tags are inserted and queued tags deleted in the database at that moment too. Cancelling
 * leaves the lists and the database untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class HashTagForm : Form
    {
        /// <summary>
        /// These are the caller's lists, which buttonOK_Click clears and refills, so the caller
        /// sees the result through its own references.
        /// </summary>
        List<List<Tag>> listHashTags;
        IContainer components;
        Button button1;
        Button button2;
        CheckedListBox listBox1;
        Button button3;
        Button button4;
        Button button5;
        /// <summary>
        /// Tags removed from the list box; they are deleted from the database only when OK is
        /// pressed.
        /// </summary>
        List<Tag> delete_at_save = new List<Tag>();

        public HashTagForm(List<List<Tag>> all)
        {
            this.InitializeComponent();
            Translator.TranslateControl(this);

            listHashTags = all;
        }

        public static bool Apply(List<List<Tag>> all)
        {
            using (HashTagForm form = new HashTagForm(all))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps a single list as a one-element batch, so each tag shows only as checked or
        /// unchecked.
        /// </summary>
        public static bool Apply(List<Tag> tags)
        {
            return HashTagForm.Apply(new List<List<Tag>> { tags });
        }

        /// <summary>
        /// The obsolete overloads return false without showing any dialog.
        /// </summary>
        [Obsolete]
        public static bool Apply(List<Tags> tags)
        {
            return false;
        }

        [Obsolete]
        public static bool Apply(Tags tags, Tags rtags = null)
        {
            return false;
        }

        void HashTagForm_Load(object sender, EventArgs e)
        {
            var list = global::A.DataStore.TagsById.Values.ToList();
            list.Sort((Tag c, Tag d) => { return c.Name.CompareTo(d.Name); });
            foreach (Tag i in list)
            {
                // Example: with three lists and a tag in two of them, jt is 2 and the tag is
                // marked indeterminate. With no lists at all, jt is 0 and every tag is unchecked.
                var jt = this.CountLists(i);
                if (jt == 0)
                {
                    listBox1.Items.Add(i, CheckState.Unchecked);
                }
                else if (jt == listHashTags.Count)
                {
                    listBox1.Items.Add(i, CheckState.Checked);
                }
                else
                {
                    listBox1.Items.Add(i, CheckState.Indeterminate);
                }
            }
        }

        /// <summary>
        /// Counts how many lists hold a tag with the same ID. The break makes each list count at
        /// most once, even if it holds the tag twice.
        /// </summary>
        int CountLists(Tag tag)
        {
            var cnt = 0;
            foreach (List<Tag> list in listHashTags)
            {
                foreach (Tag j in list)
                {
                    if (j.ID == tag.ID)
                    {
                        cnt++;
                        break;
                    }
                }
            }

            return cnt;
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            Dictionary<int, CheckState> dict = new Dictionary<int, CheckState>();

            // New tags with a negative ID are inserted first, and each tag's check state is then
            // recorded under its ID.
            for (int i = 0; i < listBox1.Items.Count; i++)
            {
                Tag tag = listBox1.Items[i] as Tag;
                if (tag.ID < 0)
                {
                    tag.InsertSQL();
                }
                dict[tag.ID] = listBox1.GetItemCheckState(i);
            }

            // Each list becomes every checked tag plus those of its own tags still marked
            // indeterminate. Unchecked tags, and tags removed from the box, which are no longer in
            // dict, drop out.
            for (int i = 0; i < listHashTags.Count; i++)
            {
                List<Tag> list = listHashTags[i];
                List<Tag> ls = new List<Tag>();

                foreach (var p in dict)
                {
                    if (p.Value == CheckState.Checked)
                    {
                        ls.Add(global::A.DataStore.TagsById[p.Key]);
                    }
                }

                foreach (Tag j in list)
                {
                    if (dict.ContainsKey(j.ID) && dict[j.ID] ==
                        CheckState.Indeterminate)
                    {
                        ls.Add(j);
                    }
                }

                // The list is cleared and refilled rather than replaced, so the caller's reference
                // stays valid.
                listHashTags[i].Clear();
                foreach (Tag j in ls)
                {
                    listHashTags[i].Add(j);
                }
            }

            foreach (var tag in delete_at_save)
            {
                tag.DeleteFromSQL();
            }
        }

        void buttonAdd_Click(object sender, EventArgs e)
        {
            string str = baa.bgt.E();
            // The text is trimmed and added as a new checked tag only if it differs from the
            // starting value. The tag is saved to the database only on OK.
            if (InputStringForm.Apply(LTF.Name, ref str, false))
            {
                str = str.Trim();
                if (str != baa.bgt.E())
                {
                    listBox1.Items.Add(new Tag(str), true);
                }
            }
        }

        /// <summary>
        /// The selected tag is taken out of the box now and queued for deletion, so on OK it also
        /// leaves every list.
        /// </summary>
        void buttonDelete_Click(object sender, EventArgs e)
        {
            int index = listBox1.SelectedIndex;
            if (index < 0)
            {
                return;
            }
            delete_at_save.Add(listBox1.Items[index] as Tag);
            listBox1.Items.RemoveAt(index);
        }

        void button5_Click(object sender, EventArgs e)
        {
        }

        void HashTagForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops the default context-help cursor, and a help target from baa.bgt is
            // opened instead.
            e.Cancel = true;
            ICEAPI.ProcessStart(baa.bgt.VP(), baa.bgt.E());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The OK button is wired to buttonOK_Click and has DialogResult OK, so the dialog closes
        /// with OK after the handler runs. CheckOnClick toggles an item on a single click.
        /// </summary>
        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(
                typeof(HashTagForm));
            listBox1 = new CheckedListBox();
            this.button2 = new Button();
            this.button1 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            this.button5 = new Button();
            this.SuspendLayout();
            // listBox1
            resources.ApplyResources(this.listBox1, baa.bgt.On());
            this.listBox1.CheckOnClick = true;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Name = baa.bgt.On();
            // button2
            resources.ApplyResources(this.button2, baa.bgt.cb());
            this.button2.DialogResult = DialogResult.OK;
            this.button2.Name = baa.bgt.cb();
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.buttonOK_Click);
            // button1
            resources.ApplyResources(this.button1, baa.bgt.cc());
            this.button1.DialogResult = DialogResult.Cancel;
            this.button1.Name = baa.bgt.cc();
            this.button1.UseVisualStyleBackColor = true;
            // button3
            resources.ApplyResources(this.button3, baa.bgt.gz());
            this.button3.FlatAppearance.BorderColor = Color.Silver;
            this.button3.Name = baa.bgt.gz();
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.buttonDelete_Click);
            // button4
            resources.ApplyResources(this.button4, baa.bgt.MU());
            this.button4.FlatAppearance.BorderColor = Color.Silver;
            this.button4.Name = baa.bgt.MU();
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.buttonAdd_Click);
            // button5
            resources.ApplyResources(this.button5, baa.bgt.CR());
            this.button5.Name = baa.bgt.CR();
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            // HashTagForm
            this.AcceptButton = this.button2;
            resources.ApplyResources(this, baa.bgt.u());
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.button4);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = baa.bgt.Vp();
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new CancelEventHandler(this.HashTagForm_HelpButtonClicked);
            this.Load += new EventHandler(this.HashTagForm_Load);
            this.ResumeLayout(false);

        }
    }
}
