using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Veldevik.Common;

namespace Veldevik.Scripter.Debugger.UI
{
    /// <summary>
    /// Represents a Debug main menu item with debug commands.
    /// </summary>
    public partial class DebugMenu : ToolStripMenuItem
    {
        private IScriptDebuggerBase? debugger;
        /// <summary>
        /// Never null. It is rebuilt whenever Debugger changes, so it always wraps the current
        /// debugger, including null.
        /// </summary>
        private IDebuggerUICommands defaultCommands;
        private ToolStripMenuItem miStartDebug;
        private ToolStripMenuItem miStartWithoutDebug;
        private ToolStripMenuItem miCompile;
        private ToolStripMenuItem miStopDebug;
        private ToolStripMenuItem miDebugBreak;
        private ToolStripMenuItem miStepInto;
        private ToolStripMenuItem miStepOver;
        private ToolStripMenuItem miStepOut;
        private ToolStripMenuItem miEvaluate;
        private ToolStripMenuItem miRunToCursor;
        private AllowedDebuggerCommands allowedDebuggerCommands = DebuggerConsts
            .DefaultAllowedDebuggerCommands;

        /// <summary>
        /// Initializes a new instance of the <see cref="DebugMenu"/> class.
        /// </summary>
        public DebugMenu()
        {
            // Must run first: the calls below use the menu item fields it creates.
            InitializeComponent();
            defaultCommands = new DefaultDebuggerUICommands(null);
            DropDownOpening += DebugMenu_DropDownOpening;
            // Applies the initial allowed-commands mask. The property setter only updates
            // visibility when the value actually changes.
            UpdateDebugButtonsVisibility();
        }

        /// <summary>
        /// Occurs before the debugging starts.
        /// </summary>
        public event EventHandler? DebuggerPreStartup;

        /// <summary>
        /// Gets or sets which debugger commands are allowed.
        /// </summary>
        [Category("Appearance")]
        [Editor("Veldevik.Design.FlagEnumerationEditor, Veldevik.Editor.Design.v9", typeof(UITypeEditor))]
        public AllowedDebuggerCommands AllowedDebuggerCommands
        {
            get
            {
                return allowedDebuggerCommands;
            }
            set
            {
                if (allowedDebuggerCommands != value)
                {
                    allowedDebuggerCommands = value;

                    OnAllowedDebuggerCommandsChanged();
                }
            }
        }

        /// <summary>
        /// Returns an object that performs default debug menu.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDebuggerUICommands DefaultCommands
        {
            get
            {
                return defaultCommands;
            }
        }

        /// <summary>
        /// Returns or sets script debugger object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IScriptDebuggerBase? Debugger
        {
            get
            {
                return debugger;
            }

            set
            {
                // Assigning the same instance again returns early, so StateChanged is never
                // subscribed twice.
                if (debugger == value)
                    return;

                if (debugger is not null)
                {
                    // Detaches from the previous debugger so its state changes no longer drive
                    // this menu.
                    debugger.StateChanged -= Debugger_StateChanged;
                }

                debugger = value;

                if (debugger is not null)
                {
                    debugger.StateChanged += Debugger_StateChanged;
                }

                defaultCommands = new DefaultDebuggerUICommands(debugger);

                UpdateDebugButtonsVisibility();

                UpdateDebugButtons();
            }
        }

        /// <summary>
        /// Gets or sets object that can process debugger commands. Usully this is
        /// your own object that implements some interface, for example
        /// <see cref="IDebuggerUICommandsListener" />.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDebuggerUICommands? CommandsListener
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true if AllowedDebuggerCommands should be serialized at design time.
        /// </summary>
        public virtual bool ShouldSerializeAllowedDebuggerCommands()
        {
            // Only a mask that differs from the default is written by the designer.
            return allowedDebuggerCommands != DebuggerConsts
                .DefaultAllowedDebuggerCommands;
        }

        /// <summary>
        /// Sets text from resources. Call this when language of the UI is changed at run-time.
        /// </summary>
        public void Localize()
        {
            LoadFromResource();
        }

        /// <summary>
        /// Updates the shortcut key corresponding to the command.
        /// </summary>
        /// <param name="name">Command name to which hot key should be assigned.</param>
        /// <param name="keys">Key combination to assign.</param>
        public void UpdateShortcut(string name, Keys keys)
        {
            // Unknown names are ignored and no shortcut changes.
            ToolStripMenuItem? item = FindMenuItem(name);
            if (item is not null)
                item.ShortcutKeys = keys;
        }

        /// <summary>
        /// Called when the value of the AllowedDebuggerCommands property changes.
        /// </summary>
        protected virtual void OnAllowedDebuggerCommandsChanged()
        {
            UpdateDebugButtonsVisibility();
        }

        /// <summary>
        /// Builds resource names from the image name. For example, "StepIn" gives
        /// "Veldevik.Scripter.Debugger.UI.Resources.StepIn.png" and "...StepIn_HighDpi.png". Both
        /// are passed to DisplayScaledImage as loaders.
        /// </summary>
        private static Image LoadImage(string imageName)
        {
            Func<string, Image> getImage = (name) =>
            {
                var resName = $"Veldevik.Scripter.Debugger.UI.Resources.{name}.png";
                var assembly = typeof(DebugMenu).Assembly;
                var stream = assembly.GetManifestResourceStream(resName);
                var image = Image.FromStream(stream!);
                return image;
            };

            return new DisplayScaledImage(
                () => getImage(imageName),
                () => getImage(imageName + "_HighDpi")).Image;
        }

        private ToolStripMenuItem? FindMenuItem(string name)
        {
            // Matches on the displayed Text, not Name, using a culture-sensitive, case-sensitive
            // compare. After Localize, callers must pass the localized text. Every drop-down item
            // must be a ToolStripMenuItem, or the foreach cast throws.
            foreach (ToolStripMenuItem item in DropDownItems)
            {
                if (string.Compare(item.Text, name) == 0)
                    return item;
            }

            return null;
        }
    }
}
