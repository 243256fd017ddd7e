/*
 * Shows a modal dialog of seven list boxes of tag strings, most filled from form resources, plus
 * one entry per recipe added at load time. Selecting an item in any list clears the selection in
 * the other six and shows the text stored for that item in the dictionary passed to the
 * constructor. Double-clicking an item copies it to the clipboard and briefly shows a
 * confirmation. The last item picked either way is kept in SelectedTag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace IceCreamCalculator
{
    public class TagsForm : Form
    {
        /// <summary>
        /// Maps an item's displayed text to the description shown below the lists. It is only read,
        /// and a missing key shows empty text.
        /// </summary>
        private Dictionary<string, string> tags;

        private IContainer? components = null;
        private Button closeButton;
        private ListBox generalBox;
        private ListBox nitroBox;
        private ListBox ingredientsBox;
        private ListBox parameterBox;
        private ListBox qualityBox;
        private ListBox costsBox;
        private ListBox recipeList;
        private Label label;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private GroupBox groupBox;
        private TextBox textBox;

        /// <summary>
        /// Holds the text of the last item selected or double-clicked in any list. It stays empty
        /// until the user picks an item.
        /// </summary>
        public string SelectedTag = String.Empty;

        public TagsForm(Dictionary<string, string> tags)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            Translator.TranslateControl(this);

            this.tags = tags;

            textBox.Text = String.Empty;
        }

        public static void Apply(Dictionary<string, string> tags)
        {
            using TagsForm form = new(tags);
            // The using declaration disposes the form as soon as the modal dialog closes.
            form.ShowDialog();
        }

        private void TagsPanel_Load(object sender, EventArgs e)
        {
            Recipe r = new Recipe();
            List<RecipeData> rds = r.GetData(true);
            foreach (RecipeData rd in rds)
            {
                // Recipe names are wrapped between two caption strings, so a tags key must include
                // that wrapping to match a recipe entry.
                recipeList.Items.Add(UI.Viewer1Caption1 + rd.Name + UI.Viewer1Caption2);
            }
        }

        private void TagsForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Cancelling stops the form from entering the standard help mode, so only the page
            // below opens.
            e.Cancel = true;
            ICEAPI.ProcessStart(@"https://icecream.example/software/icecream/tags.html", String.Empty);
        }

        private void DumpContent(object sender, MouseEventArgs e)
        {
        }

        private void lb_DoubleClick(object sender, EventArgs e)
        {
            ListBox? lb = sender as ListBox;
            if (lb == null)
                return;
            if (lb.SelectedItem != null)
            {
                SelectedTag = lb.SelectedItem.ToString()!;
                Clipboard.SetText(SelectedTag);
                Form form = ICEAPI.ShowInfoMessage(SelectedTag + UI.Viewer1Caption3 + LTF.CopiedToClipoard, false);
                // This blocks the UI thread for half a second, which keeps the message visible
                // before it is disposed.
                System.Threading.Thread.Sleep(500);
                form.Dispose();
            }
        }

        private void ListBox_SelectedIndexChanged(object? sender, EventArgs e)
        {
            ListBox? lb = sender as ListBox;

            // Clearing the other boxes below sets their SelectedIndex to -1, which raises this
            // handler again for each of them. This early return ends those nested calls without
            // clearing further boxes.
            if (lb != null && lb.SelectedIndex < 0)
            {
                textBox.Text = String.Empty;
                return;
            }

            // De-select all listboxes except the current is being selected.
            if (lb != generalBox)
                generalBox.SelectedIndex = -1;
            if (lb != nitroBox)
                nitroBox.SelectedIndex = -1;
            if (lb != ingredientsBox)
                ingredientsBox.SelectedIndex = -1;
            if (lb != parameterBox)
                parameterBox.SelectedIndex = -1;
            if (lb != qualityBox)
                qualityBox.SelectedIndex = -1;
            if (lb != costsBox)
                costsBox.SelectedIndex = -1;
            if (lb != recipeList)
                recipeList.SelectedIndex = -1;

            if (lb!.SelectedItem != null)
            {
                SelectedTag = lb.SelectedItem!.ToString()!;
                // The lookup uses the item's displayed text as the key.
                if (tags.ContainsKey(SelectedTag))
                    textBox.Text = tags[SelectedTag];
                else
                    textBox.Text = String.Empty;
            }
            else
                textBox.Text = String.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TagsForm));
            closeButton = new Button();
            generalBox = new ListBox();
            nitroBox = new ListBox();
            ingredientsBox = new ListBox();
            parameterBox = new ListBox();
            qualityBox = new ListBox();
            costsBox = new ListBox();
            recipeList = new ListBox();
            label = new Label();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            label6 = new Label();
            label7 = new Label();
            groupBox = new GroupBox();
            textBox = new TextBox();
            groupBox.SuspendLayout();
            SuspendLayout();
            // 
            // closeButton
            // 
            closeButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            // 
            // generalBox
            // 
            generalBox.FormattingEnabled = true;
            generalBox.Items.AddRange(new object[] {
                resources.GetString("generalBox.Items"),
                resources.GetString("generalBox.Items1"),
                resources.GetString("generalBox.Items2"),
                resources.GetString("generalBox.Items3"),
                resources.GetString("generalBox.Items4"),
                resources.GetString("generalBox.Items5"),
                resources.GetString("generalBox.Items6"),
                resources.GetString("generalBox.Items7"),
                resources.GetString("generalBox.Items8"),
                resources.GetString("generalBox.Items9"),
                resources.GetString("generalBox.Items10"),
                resources.GetString("generalBox.Items11"),
                resources.GetString("generalBox.Items12"),
                resources.GetString("generalBox.Items13"),
                resources.GetString("generalBox.Items14"),
                resources.GetString("generalBox.Items15"),
                resources.GetString("generalBox.Items16"),
                resources.GetString("generalBox.Items17"),
                resources.GetString("generalBox.Items18"),
                resources.GetString("generalBox.Items19"),
                resources.GetString("generalBox.Items20"),
                resources.GetString("generalBox.Items21"),
                resources.GetString("generalBox.Items22"),
                resources.GetString("generalBox.Items23")});
            resources.ApplyResources(generalBox, "generalBox");
            generalBox.Name = "generalBox";
            generalBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            generalBox.DoubleClick += lb_DoubleClick;
            generalBox.MouseDoubleClick += DumpContent;
            // 
            // nitroBox
            // 
            nitroBox.FormattingEnabled = true;
            nitroBox.Items.AddRange(new object[] {
                resources.GetString("nitroBox.Items"),
                resources.GetString("nitroBox.Items1"),
                resources.GetString("nitroBox.Items2"),
                resources.GetString("nitroBox.Items3"),
                resources.GetString("nitroBox.Items4"),
                resources.GetString("nitroBox.Items5"),
                resources.GetString("nitroBox.Items6"),
                resources.GetString("nitroBox.Items7"),
                resources.GetString("nitroBox.Items8"),
                resources.GetString("nitroBox.Items9"),
                resources.GetString("nitroBox.Items10"),
                resources.GetString("nitroBox.Items11"),
                resources.GetString("nitroBox.Items12"),
                resources.GetString("nitroBox.Items13"),
                resources.GetString("nitroBox.Items14"),
                resources.GetString("nitroBox.Items15"),
                resources.GetString("nitroBox.Items16")});
            resources.ApplyResources(nitroBox, "nitroBox");
            nitroBox.Name = "nitroBox";
            nitroBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            nitroBox.DoubleClick += lb_DoubleClick;
            nitroBox.MouseDoubleClick += DumpContent;
            // 
            // ingredientsBox
            // 
            ingredientsBox.FormattingEnabled = true;
            ingredientsBox.Items.AddRange(new object[] {
                resources.GetString("ingredientsBox.Items"),
                resources.GetString("ingredientsBox.Items1"),
                resources.GetString("ingredientsBox.Items2"),
                resources.GetString("ingredientsBox.Items3"),
                resources.GetString("ingredientsBox.Items4"),
                resources.GetString("ingredientsBox.Items5"),
                resources.GetString("ingredientsBox.Items6"),
                resources.GetString("ingredientsBox.Items7"),
                resources.GetString("ingredientsBox.Items8"),
                resources.GetString("ingredientsBox.Items9"),
                resources.GetString("ingredientsBox.Items10"),
                resources.GetString("ingredientsBox.Items11")});
            resources.ApplyResources(ingredientsBox, "ingredientsBox");
            ingredientsBox.Name = "ingredientsBox";
            ingredientsBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            ingredientsBox.DoubleClick += lb_DoubleClick;
            ingredientsBox.MouseDoubleClick += DumpContent;
            // 
            // parameterBox
            // 
            parameterBox.FormattingEnabled = true;
            parameterBox.Items.AddRange(new object[] {
                resources.GetString("parameterBox.Items"),
                resources.GetString("parameterBox.Items1"),
                resources.GetString("parameterBox.Items2"),
                resources.GetString("parameterBox.Items3"),
                resources.GetString("parameterBox.Items4"),
                resources.GetString("parameterBox.Items5"),
                resources.GetString("parameterBox.Items6"),
                resources.GetString("parameterBox.Items7"),
                resources.GetString("parameterBox.Items8"),
                resources.GetString("parameterBox.Items9"),
                resources.GetString("parameterBox.Items10"),
                resources.GetString("parameterBox.Items11"),
                resources.GetString("parameterBox.Items12"),
                resources.GetString("parameterBox.Items13"),
                resources.GetString("parameterBox.Items14"),
                resources.GetString("parameterBox.Items15"),
                resources.GetString("parameterBox.Items16"),
                resources.GetString("parameterBox.Items17"),
                resources.GetString("parameterBox.Items18")});
            resources.ApplyResources(parameterBox, "parameterBox");
            parameterBox.Name = "parameterBox";
            parameterBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            parameterBox.DoubleClick += lb_DoubleClick;
            parameterBox.MouseDoubleClick += DumpContent;
            // 
            // qualityBox
            // 
            qualityBox.FormattingEnabled = true;
            qualityBox.Items.AddRange(new object[] {
                resources.GetString("qualityBox.Items"),
                resources.GetString("qualityBox.Items1"),
                resources.GetString("qualityBox.Items2"),
                resources.GetString("qualityBox.Items3"),
                resources.GetString("qualityBox.Items4")});
            resources.ApplyResources(qualityBox, "qualityBox");
            qualityBox.Name = "qualityBox";
            qualityBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            qualityBox.DoubleClick += lb_DoubleClick;
            qualityBox.MouseDoubleClick += DumpContent;
            // 
            // costsBox
            // 
            costsBox.FormattingEnabled = true;
            costsBox.Items.AddRange(new object[] {
                resources.GetString("costsBox.Items"),
                resources.GetString("costsBox.Items1"),
                resources.GetString("costsBox.Items2"),
                resources.GetString("costsBox.Items3"),
                resources.GetString("costsBox.Items4"),
                resources.GetString("costsBox.Items5"),
                resources.GetString("costsBox.Items6"),
                resources.GetString("costsBox.Items7"),
                resources.GetString("costsBox.Items8"),
                resources.GetString("costsBox.Items9"),
                resources.GetString("costsBox.Items10"),
                resources.GetString("costsBox.Items11"),
                resources.GetString("costsBox.Items12"),
                resources.GetString("costsBox.Items13"),
                resources.GetString("costsBox.Items14"),
                resources.GetString("costsBox.Items15"),
                resources.GetString("costsBox.Items16"),
                resources.GetString("costsBox.Items17"),
                resources.GetString("costsBox.Items18"),
                resources.GetString("costsBox.Items19"),
                resources.GetString("costsBox.Items20"),
                resources.GetString("costsBox.Items21"),
                resources.GetString("costsBox.Items22"),
                resources.GetString("costsBox.Items23"),
                resources.GetString("costsBox.Items24"),
                resources.GetString("costsBox.Items25"),
                resources.GetString("costsBox.Items26"),
                resources.GetString("costsBox.Items27"),
                resources.GetString("costsBox.Items28"),
                resources.GetString("costsBox.Items29"),
                resources.GetString("costsBox.Items30"),
                resources.GetString("costsBox.Items31"),
                resources.GetString("costsBox.Items32"),
                resources.GetString("costsBox.Items33"),
                resources.GetString("costsBox.Items34"),
                resources.GetString("costsBox.Items35"),
                resources.GetString("costsBox.Items36"),
                resources.GetString("costsBox.Items37"),
                resources.GetString("costsBox.Items38"),
                resources.GetString("costsBox.Items39"),
                resources.GetString("costsBox.Items40"),
                resources.GetString("costsBox.Items41"),
                resources.GetString("costsBox.Items42"),
                resources.GetString("costsBox.Items43"),
                resources.GetString("costsBox.Items44"),
                resources.GetString("costsBox.Items45"),
                resources.GetString("costsBox.Items46"),
                resources.GetString("costsBox.Items47"),
                resources.GetString("costsBox.Items48"),
                resources.GetString("costsBox.Items49"),
                resources.GetString("costsBox.Items50")});
            resources.ApplyResources(costsBox, "costsBox");
            costsBox.Name = "costsBox";
            costsBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            costsBox.DoubleClick += lb_DoubleClick;
            costsBox.MouseDoubleClick += DumpContent;
            // 
            // recipeList
            // 
            recipeList.FormattingEnabled = true;
            recipeList.Items.AddRange(new object[] {
                resources.GetString("recipeList.Items"),
                resources.GetString("recipeList.Items1"),
                resources.GetString("recipeList.Items2"),
                resources.GetString("recipeList.Items3")});
            resources.ApplyResources(recipeList, "recipeList");
            recipeList.Name = "recipeList";
            recipeList.SelectedIndexChanged += ListBox_SelectedIndexChanged;
            recipeList.DoubleClick += lb_DoubleClick;
            recipeList.MouseDoubleClick += DumpContent;
            // 
            // label
            // 
            resources.ApplyResources(label, "label");
            label.Name = "label";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.ForeColor = SystemColors.MenuHighlight;
            label7.Name = "label7";
            // 
            // groupBox
            // 
            groupBox.Controls.Add(textBox);
            resources.ApplyResources(groupBox, "groupBox");
            groupBox.Name = "groupBox";
            groupBox.TabStop = false;
            // 
            // textBox
            // 
            textBox.BackColor = SystemColors.Control;
            textBox.BorderStyle = BorderStyle.None;
            resources.ApplyResources(textBox, "textBox");
            textBox.Name = "textBox";
            // 
            // TagsForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(groupBox);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(label);
            Controls.Add(recipeList);
            Controls.Add(costsBox);
            Controls.Add(qualityBox);
            Controls.Add(parameterBox);
            Controls.Add(ingredientsBox);
            Controls.Add(nitroBox);
            Controls.Add(generalBox);
            Controls.Add(closeButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TagsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += TagsForm_HelpButtonClicked;
            Load += TagsPanel_Load;
            groupBox.ResumeLayout(false);
            groupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
