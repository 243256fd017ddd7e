// Stand-in for Veldevik.Editor.CodeCompletion (Veldevik editor control): the completion list box and the hint a
// code editor (or a text box) shows for member lists, parameter info and quick info. They are shown as child controls
// of the owner's form, so typing stays in the owner.
using System;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Veldevik.Common;
using Veldevik.Syntax.CodeCompletion;

namespace Veldevik.Editor.CodeCompletion
{
    public static class EditConsts
    {
        /// <summary>Items a completion list shows at once.</summary>
        public const int MaxDropDownCount = 8;
    }

    public class ClosingEventArgs : EventArgs
    {
        public ClosingEventArgs(string text, bool accepted)
        {
            Text = text;
            Accepted = accepted;
        }

        /// <summary>The chosen item's text.</summary>
        public string Text { get; }
        public bool Accepted { get; }
    }

    public interface ICompletionListBox
    {
        ListBox.ObjectCollection Items { get; }
        int SelectedIndex { get; set; }
    }

    /// <summary>An owner-drawn list of completion members with their images.</summary>
    public class CompletionListBox : ListBox, ICompletionListBox
    {
        public CompletionListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            IntegralHeight = false;
            ItemHeight = Math.Max(Font.Height + 5, 18);
        }

        public ImageList Images { get; set; }
        public AlphaImageList AlphaImages { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, e.Bounds);
            int image = (Items[e.Index] as IListMember)?.ImageIndex ?? -1;
            int x = e.Bounds.X + 2;
            if (image >= 0 && Images != null && image < Images.Images.Count)
                e.Graphics.DrawImage(Images.Images[image], x, e.Bounds.Y + (e.Bounds.Height - Images.ImageSize.Height) / 2);
            else if (image >= 0 && AlphaImages != null && image < AlphaImages.Images.Count)
                e.Graphics.DrawImage(AlphaImages.Images[image], x, e.Bounds.Y + 1);
            e.Graphics.DrawString(Items[e.Index].ToString(), Font, selected ? SystemBrushes.HighlightText : SystemBrushes.WindowText,
                x + 18, e.Bounds.Y + (e.Bounds.Height - Font.Height) / 2);
            DrawItemFocusRectangle(e, (e.State & DrawItemState.Focus) != 0, e.Bounds);
        }

        protected virtual void DrawItemFocusRectangle(DrawItemEventArgs e, bool focused, Rectangle bounds)
        {
            if (focused)
                ControlPaint.DrawFocusRectangle(e.Graphics, bounds);
        }
    }

    /// <summary>Shows a popup control at a screen point on its owner's form.</summary>
    public abstract class CompletionPopupBase
    {
        protected CompletionPopupBase(Control owner) => Owner = owner;

        public Control Owner { get; }

        /// <summary>The popup never takes the focus from its owner (always so here).</summary>
        public bool DoNotFocusPopupControl { get; set; }

        public bool IsVisible => PopupControl.Parent != null && PopupControl.Visible;

        protected abstract Control PopupControl { get; }

        public void PopupAt(Point screenPosition)
        {
            var form = Owner.FindForm();
            if (form == null)
                return;
            if (PopupControl.Parent != form)
                form.Controls.Add(PopupControl);
            var p = form.PointToClient(screenPosition);
            var size = PopupControl.Size;
            p.X = Math.Max(0, Math.Min(p.X, form.ClientSize.Width - size.Width));
            if (p.Y + size.Height > form.ClientSize.Height)
                p.Y = Math.Max(0, p.Y - size.Height - Owner.Font.Height - 4);
            PopupControl.Location = p;
            PopupControl.Visible = true;
            PopupControl.BringToFront();
        }

        public virtual void Close(bool accept)
        {
            PopupControl.Visible = false;
            PopupControl.Parent?.Controls.Remove(PopupControl);
        }
    }

    /// <summary>The member list: selection follows what is typed, Enter/Tab/double click accept, Escape closes.</summary>
    public class CodeCompletionBox : CompletionPopupBase
    {
        private IListMembers provider;
        private CompletionListBox listBox;

        public CodeCompletionBox(Control owner)
            : base(owner)
        {
            owner.LostFocus += (s, e) => owner.BeginInvoke(new Action(() =>
            {
                if (IsVisible && NeedCloseOnLostFocus() && !owner.Focused && !((Control)ListBox).Focused)
                    Close(false);
            }));
        }

        /// <summary>Raised when the box closes, with the chosen text when accepted.</summary>
        public event EventHandler<ClosingEventArgs> Closing;

        public ImageList Images { get; set; }
        public AlphaImageList AlphaImages { get; set; }

        public IListMembers Provider
        {
            get => provider;
            set
            {
                provider = value;
                var lb = (CompletionListBox)ListBox;
                lb.BeginUpdate();
                lb.Items.Clear();
                if (value != null)
                    lb.Items.AddRange(value.Cast<object>().ToArray());
                lb.EndUpdate();
            }
        }

        public ICompletionListBox ListBox
        {
            get
            {
                if (listBox == null)
                {
                    listBox = (CompletionListBox)CreateCodeCompletionListBox();
                    listBox.Visible = false;
                    listBox.TabStop = false;
                    listBox.DoubleClick += DoDoubleClick;
                }

                return listBox;
            }
        }

        protected override Control PopupControl => (Control)ListBox;

        /// <summary>Selects the first item starting with <paramref name="text"/>.</summary>
        public void SelectItem(string text)
        {
            var items = ListBox.Items;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].ToString().StartsWith(text ?? string.Empty, StringComparison.OrdinalIgnoreCase))
                {
                    ListBox.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>Handles a navigation key the owner received; false if the box does not use it.</summary>
        public bool ProcessKey(Keys key)
        {
            int count = ListBox.Items.Count, i = ListBox.SelectedIndex;
            switch (key)
            {
                case Keys.Up: case Keys.Down: case Keys.PageUp: case Keys.PageDown:
                    int step = key == Keys.Up ? -1 : key == Keys.Down ? 1 : key == Keys.PageUp ? -EditConsts.MaxDropDownCount : EditConsts.MaxDropDownCount;
                    if (count > 0)
                        ListBox.SelectedIndex = MathUtilities.Clamp(i + step, 0, count - 1);
                    return true;
                case Keys.Enter: case Keys.Tab:
                    Close(true);
                    return true;
                case Keys.Escape:
                    Close(false);
                    return true;
            }

            return false;
        }

        public new void PopupAt(Point screenPosition)
        {
            var lb = (CompletionListBox)ListBox;
            lb.Images = Images;
            lb.AlphaImages = AlphaImages;
            lb.Size = new Size(DisplayScaling.AutoScale(260), lb.ItemHeight * Math.Max(1, Math.Min(lb.Items.Count, EditConsts.MaxDropDownCount)) + 4);
            base.PopupAt(screenPosition);
        }

        public override void Close(bool accept)
        {
            if (!IsVisible)
                return;
            base.Close(accept);
            var selected = ListBox.SelectedIndex >= 0 ? ListBox.Items[ListBox.SelectedIndex].ToString() : null;
            OnClosePopup(new ClosingEventArgs(selected, accept && selected != null));
            Owner.Focus();
        }

        protected virtual ICompletionListBox CreateCodeCompletionListBox() => new CompletionListBox();

        protected virtual bool NeedCloseOnLostFocus() => true;

        protected virtual void DoDoubleClick(object sender, EventArgs e) => Close(true);

        protected virtual void OnClosePopup(ClosingEventArgs args) => Closing?.Invoke(this, args);
    }

    /// <summary>Shows a quick info's text, or the selected item of parameter info (its signature and description).</summary>
    public class CompletionHint : Label
    {
        private object provider;
        private int selectedIndex;

        public CompletionHint()
        {
            AutoSize = true;
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
            Padding = new Padding(3);
            MaximumSize = new Size(DisplayScaling.AutoScale(600), 0);
        }

        public object Provider
        {
            get => provider;
            set
            {
                provider = value;
                selectedIndex = 0;
                UpdateText();
            }
        }

        public int SelectedIndex
        {
            get => selectedIndex;
            set
            {
                selectedIndex = value;
                UpdateText();
            }
        }

        public Size HintSize => PreferredSize;

        private void UpdateText()
        {
            string text = null;
            if (provider is IQuickInfo info)
                text = info.Text;
            else if (provider is IListMembers members && members.Count > 0)
            {
                int i = MathUtilities.Clamp(selectedIndex, 0, members.Count - 1);
                text = members.GetColumnText(i, 0) + (string.IsNullOrEmpty(members[i].Description) ? string.Empty : "<br>" + members[i].Description);
            }

            Text = Regex.Replace(Regex.Replace(text ?? string.Empty, "<br ?/?>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", string.Empty);
        }
    }

    public class CodeCompletionHint : CompletionPopupBase
    {
        public CodeCompletionHint(Control owner)
            : base(owner)
        {
        }

        public CompletionHint Hint { get; } = new CompletionHint { Visible = false };

        public object Provider
        {
            get => Hint.Provider;
            set => Hint.Provider = value;
        }

        protected override Control PopupControl => Hint;
    }
}
