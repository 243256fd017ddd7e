/*
 * Hosts one Python script in a debugging editor window. The constructor builds the menu, toolbar,
 * outline tree and two tab strips of debugger panels, and hands the same ScriptDebugger to most of
 * them. It then joins a DebuggerUIController to the form, which serves as the controller's editor
 * container and panel set. Each text change is copied into the ScriptRun's source and reparsed to
 * refresh the outline. Tab switches and editor navigation requests reach listeners through the
 * ActivePanelsChanged and CommandExecuted events. Open removes every breakpoint before loading
 * another file into the single editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Veldevik.Editor.IronPython;
using Veldevik.Scripter.Debugger;
using Veldevik.Scripter.Debugger.IronPython;
using Veldevik.Scripter.Debugger.UI;
using Veldevik.Scripter.Integration;
using Veldevik.Scripter.IronPython;
using Veldevik.Syntax;

namespace ScriptDebuggerHost
{
    /// <summary>
    /// A Python script editor with a debugger: the DebugCodeEdit, debug menu and toolbar, and the debugger panels
    /// joined by a DebuggerUIController. The form is the controller's editor container and panel set.
    /// </summary>
    public class HostForm : Form, IDebugEditContainer, IDebuggerPanels
    {
        /// <summary>
        /// Holds the script the debugger runs; its file name is set by LoadScript and its text
        /// follows the editor through the TextChanged handler.
        /// </summary>
        private readonly ScriptRun scriptRun = new ScriptRun();
        private readonly DebugCodeEdit edit = new DebugCodeEdit { Dock = DockStyle.Fill };
        /// <summary>
        /// Maps each panel kind to the tab page hosting it, filled by AddPanel; IsPanelActive and
        /// FocusPanel reach the page's TabControl through the page's Parent.
        /// </summary>
        private readonly Dictionary<DebuggerPanelKinds, TabPage> pages = new Dictionary<DebuggerPanelKinds, TabPage>();
        private readonly DebuggerUIController controller;
        /// <summary>
        /// Outline tree docked to the right of the editor, rebuilt from the parser's syntax tree
        /// after each text change.
        /// </summary>
        private readonly CodeExplorer outline = new CodeExplorer { ExplorerTree = new TreeView { Dock = DockStyle.Right, Width = 250 } };

        public HostForm(string fileName)
        {
            Text = "Script Debugger";
            ClientSize = new Size(1000, 720);
            var debugger = new ScriptDebugger(scriptRun);
            var menu = new DebugMenu { Debugger = debugger };
            var toolbar = new DebuggerControlToolbar { Debugger = debugger };
            var menuStrip = new MenuStrip();
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("&Open...", null, (s, e) => Open());
            // Writes to the editor's current file name with no dialog.
            file.DropDownItems.Add("&Save", null, (s, e) => File.WriteAllText(edit.FileName, edit.Text));
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            menuStrip.Items.AddRange(new ToolStripItem[] { file, menu });
            // Items show text rather than images; the text itself is assigned later by
            // showToolbar.
            foreach (ToolStripItem item in toolbar.Items)
                item.DisplayStyle = ToolStripItemDisplayStyle.Text;

            var bottomLeft = new TabControl { Dock = DockStyle.Fill };
            var bottomRight = new TabControl { Dock = DockStyle.Fill };
            AddPanel(bottomLeft, DebuggerPanelKinds.Locals, Locals);
            AddPanel(bottomLeft, DebuggerPanelKinds.Watches, Watches);
            AddPanel(bottomLeft, DebuggerPanelKinds.Output, Output);
            AddPanel(bottomLeft, DebuggerPanelKinds.Errors, Errors);
            AddPanel(bottomLeft, DebuggerPanelKinds.FindResults, FindResults);
            AddPanel(bottomRight, DebuggerPanelKinds.CallStack, CallStack);
            AddPanel(bottomRight, DebuggerPanelKinds.Breakpoints, Breakpoints);
            AddPanel(bottomRight, DebuggerPanelKinds.Threads, Threads);
            foreach (var panel in new DebuggerPanel[] { Output, Errors, Locals, Watches, CallStack, Threads, Breakpoints })
                panel.Debugger = debugger;

            var bottom = new SplitContainer { Dock = DockStyle.Fill };
            bottom.Panel1.Controls.Add(bottomLeft);
            bottom.Panel2.Controls.Add(bottomRight);
            var main = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            main.Panel1.Controls.Add(edit);
            main.Panel1.Controls.Add(outline.ExplorerTree);
            main.Panel2.Controls.Add(bottom);
            Controls.Add(main);
            Controls.Add(toolbar);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;
            // Splitter positions are set on Load, once the docked containers have been sized to
            // the form; with a 1000×720 client area, 720 * 55 / 100 gives 396 px for the editor
            // and 1000 * 55 / 100 gives 550 px for the left tabs.
            Load += (s, e) =>
            {
                main.SplitterDistance = ClientSize.Height * 55 / 100;
                bottom.SplitterDistance = ClientSize.Width * 55 / 100;
            };

            edit.InitSyntax();
            // Keeps the script the debugger runs equal to the editor text, so a run uses unsaved
            // edits.
            edit.TextChanged += (s, e) => scriptRun.ScriptSource.Text = edit.Text;
            edit.TextChanged += (s, e) =>
            {
                // Casts the lexer that InitSyntax set up, and throws if it is not a SyntaxParser;
                // ReparseText must run before SyntaxTree is read, or the outline would show the
                // previous text.
                var parser = (SyntaxParser)edit.Lexer;
                parser.ReparseText();
                outline.UpdateExplorer(parser.SyntaxTree);
            };
            // Editor navigation requests become CommandExecuted events that carry this editor and
            // the command.
            edit.GotoDefinition += (s, e) => RaiseCommand(DebugEditCommand.GotoDefinition);
            edit.FindAllReferences += (s, e) => RaiseCommand(DebugEditCommand.FindReferences);
            edit.FindAllImplementations += (s, e) => RaiseCommand(DebugEditCommand.FindImplementations);
            // Runs after the TextChanged handlers are attached, so loading the text also fills the
            // script source and the outline.
            LoadScript(fileName);
            edit.Debugger = debugger;

            // The form is passed as both constructor arguments and as the panel set; the menu and
            // toolbar then send their commands to the controller's default command listener.
            controller = new DebuggerUIController(this, this) { DebuggerPanels = this, Debugger = debugger };
            menu.CommandsListener = toolbar.CommandsListener = controller.DefaultCommands;

            // The toolbar's images are blank placeholders: its buttons show their tool tips as text.
            Action showToolbar = () =>
            {
                foreach (ToolStripItem item in toolbar.Items)
                    item.Text = item.ToolTipText;
            };
            // BeginInvoke runs the text refresh on the UI thread, whatever thread raises
            // StateChanged.
            debugger.StateChanged += (s, e) => BeginInvoke(showToolbar);
            Shown += (s, e) =>
            {
                // The &= ~ clears only the RunToCursor flag on both menu and toolbar and keeps the
                // other allowed commands.
                menu.AllowedDebuggerCommands &= ~AllowedDebuggerCommands.RunToCursor;
                toolbar.AllowedDebuggerCommands &= ~AllowedDebuggerCommands.RunToCursor;
                showToolbar();
            };
        }

        public event EventHandler<DebugEditRequestedEventArgs> EditorRequested;
        public event EventHandler<DebugEditCommandExecutedEventArgs> CommandExecuted;
        public event EventHandler ActivePanelsChanged;

        /// <summary>
        /// Builds a new one-element array on every read, because the form holds a single editor.
        /// </summary>
        public IReadOnlyCollection<IDebugEdit> Editors => new IDebugEdit[] { edit };
        public IDebugEdit ActiveEditor => edit;
        public IScriptDebuggerBase Debugger { get; set; }
        public DebugCodeEdit Edit => edit;
        public DebuggerUIController Controller => controller;
        public Output Output { get; } = new Output();
        public Errors Errors { get; } = new Errors();
        public FindResults FindResults { get; } = new FindResults();
        public Threads Threads { get; } = new Threads();
        public Watches Watches { get; } = new Watches();
        public Locals Locals { get; } = new Locals();
        public CallStack CallStack { get; } = new CallStack();
        public Breakpoints Breakpoints { get; } = new Breakpoints();

        /// <summary>
        /// Exact string comparison with the editor's path, which Main makes absolute; any other
        /// name gives null.
        /// </summary>
        public IDebugEdit TryGetEditorByFileName(string fileName) => fileName == edit.FileName ? edit : null;

        /// <summary>
        /// With a single editor there is nothing to switch to, so this is only the lookup, and an
        /// unknown file gives null.
        /// </summary>
        public IDebugEdit TryActivateEditor(string fileName) => TryGetEditorByFileName(fileName);

        public void CloseFile(string fileName)
        {
        }

        /// <summary>
        /// False for a kind that has no page; otherwise true when its page is the selected tab of
        /// its own TabControl.
        /// </summary>
        public bool IsPanelActive(DebuggerPanelKinds panel) =>
            pages.TryGetValue(panel, out var page) && ((TabControl)page.Parent).SelectedTab == page;

        /// <summary>
        /// Throws KeyNotFoundException for a kind that AddPanel never registered; changing the
        /// selection raises ActivePanelsChanged through Tabs_SelectedIndexChanged.
        /// </summary>
        public void FocusPanel(DebuggerPanelKinds panel) => ((TabControl)pages[panel].Parent).SelectedTab = pages[panel];

        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // With no argument, opens sample.py beside the executable; GetFullPath turns the path
            // into the absolute form that TryGetEditorByFileName compares against.
            Application.Run(new HostForm(Path.GetFullPath(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.py"))));
        }

        private void AddPanel(TabControl tabs, DebuggerPanelKinds kind, DebuggerPanel panel)
        {
            var page = new TabPage(kind.ToString());
            panel.Dock = DockStyle.Fill;
            page.Controls.Add(panel);
            tabs.TabPages.Add(page);
            pages[kind] = page;
            // Removing before adding keeps a single subscription per TabControl, although AddPanel
            // is called several times for the same tabs.
            tabs.SelectedIndexChanged -= Tabs_SelectedIndexChanged;
            tabs.SelectedIndexChanged += Tabs_SelectedIndexChanged;
        }

        /// <summary>
        /// A tab change in either strip is reported without detail; listeners ask IsPanelActive for
        /// each kind.
        /// </summary>
        private void Tabs_SelectedIndexChanged(object sender, EventArgs e) => ActivePanelsChanged?.Invoke(this, EventArgs.Empty);

        private void RaiseCommand(DebugEditCommand command) => CommandExecuted?.Invoke(this, new DebugEditCommandExecutedEventArgs(edit, command));

        private void LoadScript(string fileName)
        {
            // File names are set before the text, so the TextChanged handlers fired by the next
            // line already see the new file.
            scriptRun.ScriptSource.FileName = fileName;
            edit.FileName = fileName;
            edit.Text = File.ReadAllText(fileName);
            // Expands the outline that the TextChanged handler has just rebuilt from the new text.
            outline.ExplorerTree.ExpandAll();
            Text = "Script Debugger - " + Path.GetFileName(fileName);
        }

        private void Open()
        {
            using (var dialog = new OpenFileDialog { Filter = "Python scripts (*.py)|*.py|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // ToList copies the breakpoints first, because removing them while enumerating
                    // the live collection would change it during the loop.
                    foreach (var bp in edit.Debugger.Breakpoints.Breakpoints.ToList())
                        edit.Debugger.Breakpoints.RemoveBreakpoint(bp);
                    LoadScript(dialog.FileName);
                }
            }
        }
    }
}
