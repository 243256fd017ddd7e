using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Veldevik.Common;
using System.Drawing.Design;
using Veldevik.Scripter.Debugger;
using System.Windows.Forms;

namespace Veldevik.Scripter.Debugger.UI
{
    /// <summary>
    /// Implements toolbar panel for Debugger UI.
    /// </summary>
    public class DebuggerControlToolbar :
#if (NETCOREAPP || !NETFRAMEWORK)
        ToolStrip
#else
        System.Windows.Forms.ToolStrip
#endif
    {
        #region Fields

        private IScriptDebuggerBase debugger;
        private ToolStripButton tsbStartDebug;
        private ToolStripButton tsbStartWithoutDebug;
        private ToolStripButton tsbCompile;
        private ToolStripButton tsbStopDebug;
        private ToolStripButton tsbBreak;
        private ToolStripButton tsbStepInto;
        private ToolStripButton tsbStepOver;
        private ToolStripButton tsbStepOut;
        private ToolStripButton tsbEvaluateExpression;
        private ToolStripButton tsbRunToCursor;
        private AllowedDebuggerCommands allowedDebuggerCommands = DebuggerConsts.DefaultAllowedToolbarCommands;
        private IDebuggerUICommands defaultCommands;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates <see cref="DebuggerControlToolbar"/> instance.
        /// </summary>
        public DebuggerControlToolbar()
        {
            InitializeComponent();

            defaultCommands = new DefaultDebuggerUICommands(null);

            UpdateDebugButtons();
            UpdateDebugButtonsVisibility();
        }

        #endregion

        /// <summary>
        /// Fires before <see cref="Debugger"/> startup
        /// from this toolbar when Debugger is not running.
        /// </summary>
        /// <remarks>
        /// Allows to perform some actions with <see cref="Debugger"/> before
        /// starting debugging process (e.g. configure environment).
        /// </remarks>
        public event EventHandler? DebuggerPreStartup;

        #region Properties

        /// <summary>
        /// Gets or sets Allowed commands on Debugger Control Toolbar.
        /// </summary>
        [Category("Appearance")]
        [Editor(
            "Veldevik.Design.FlagEnumerationEditor, Veldevik.Editor.Design.v9",
            typeof(UITypeEditor))]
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
        /// Gets or sets associated <see cref="IScriptDebuggerBase"/> instance.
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
                if (!ReferenceEquals(debugger, value))
                {
                    if (debugger != null)
                    {
                        debugger.StateChanged -= Debugger_StateChanged;
                    }

                    debugger = value;
                    defaultCommands = new DefaultDebuggerUICommands(debugger);

                    if (debugger != null)
                    {
                        debugger.StateChanged += Debugger_StateChanged;
                    }

                    UpdateDebugButtons();
                }
            }
        }

        /// <summary>
        /// Gets the default object which implements <see cref="IDebuggerUICommands"/>
        /// to execute default commands for the associated <see cref="Debugger"/>.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDebuggerUICommands DefaultCommands => defaultCommands;

        /// <summary>
        /// Gets or sets object which implements <see cref="IDebuggerUICommands"/>
        /// that listens for all command events.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDebuggerUICommands? CommandsListener { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a value indicating whether the <see cref="AllowedDebuggerCommands"/> should be serialized.
        /// </summary>
        /// <returns>
        /// Whether the property value needs to persist.
        /// </returns>
        public virtual bool ShouldSerializeAllowedDebuggerCommands()
        {
            return allowedDebuggerCommands !=
                DebuggerConsts.DefaultAllowedToolbarCommands;
        }

        /// <summary>
        /// Localizes component of UI.
        /// </summary>
        public void Localize()
        {
            LoadFromResource();
        }

        /// <summary>
        /// Called when <see cref="AllowedDebuggerCommands"/> value is changed.
        /// </summary>
        protected virtual void OnAllowedDebuggerCommandsChanged()
        {
            UpdateDebugButtonsVisibility();
        }

        private static Image LoadImage(string imageName)
        {
            Func<string, Image> getImage = (name) =>
            {
                return Image.FromStream(typeof(DebuggerControlToolbar).Assembly.GetManifestResourceStream(
                    $"Veldevik.Scripter.Debugger.UI.Resources.{name}.png"));
            };

            return new DisplayScaledImage(() =>
            {
                return getImage(imageName);
            }, () =>
            {
                return getImage(imageName + "_HighDpi");
            }).Image;
        }

        private void Invoke(Action action)
        {
            if (IsHandleCreated)
            {
                base.Invoke(action);
            }
            else
            {
                action();
            }
        }

        private void UpdateDebugButtons()
        {
            Invoke(() =>
            {
                DebuggerState state = Debugger != null ? Debugger.State : DebuggerState.Free;

                tsbStartDebug.Enabled = tsbStartWithoutDebug.Enabled =
                    Debugger != null && (state == DebuggerState.Free || state == DebuggerState.Break);

                tsbStartDebug.ToolTipText = state == DebuggerState.Free
                    ? StringConsts.DebuggerStart : StringConsts.DebuggerContinue;

                tsbCompile.Enabled =
                    Debugger != null && state == DebuggerState.Free;

                tsbStartDebug.ToolTipText = state == DebuggerState.Free
                    ? StringConsts.DebuggerStart : StringConsts.DebuggerContinue;

                tsbStopDebug.Enabled =
                    state != DebuggerState.Free &&
                    state != DebuggerState.NotResponding;

                tsbBreak.Enabled =
                    state == DebuggerState.Running;

                bool canStepInto = Debugger != null &&
                    ((Debugger.Capabilities & DebuggerCapabilities.CanBreakAfterStartup) != 0);
                tsbStepOver.Enabled = tsbStepInto.Enabled =
                    Debugger != null && (state == DebuggerState.Break || (state == DebuggerState.Free &&  canStepInto));
                tsbStepOut.Enabled = Debugger != null && state == DebuggerState.Break;

                tsbEvaluateExpression.Enabled = state == DebuggerState.Break;
                tsbRunToCursor.Enabled = state == DebuggerState.Break || state == DebuggerState.Free;
            });
        }

        private void UpdateDebugButtonsVisibility()
        {
            Invoke(() =>
            {
                tsbStartDebug.Visible = (allowedDebuggerCommands & AllowedDebuggerCommands.Start)
                    == AllowedDebuggerCommands.Start;
                tsbStartWithoutDebug.Visible =
                    (allowedDebuggerCommands & AllowedDebuggerCommands.StartWithoutDebug)
                    == AllowedDebuggerCommands.StartWithoutDebug;
                tsbCompile.Visible =
                    (allowedDebuggerCommands & AllowedDebuggerCommands.Compile)
                    == AllowedDebuggerCommands.Compile;
                tsbStopDebug.Visible = (allowedDebuggerCommands & AllowedDebuggerCommands.Stop)
                    == AllowedDebuggerCommands.Stop;
                tsbBreak.Visible = (allowedDebuggerCommands & AllowedDebuggerCommands.Break)
                    == AllowedDebuggerCommands.Break;
                tsbEvaluateExpression.Visible =
                    (allowedDebuggerCommands & AllowedDebuggerCommands.EvaluateExpression)
                    == AllowedDebuggerCommands.EvaluateExpression;
                tsbRunToCursor.Visible =
                    (allowedDebuggerCommands & AllowedDebuggerCommands.RunToCursor)
                    == AllowedDebuggerCommands.RunToCursor;
                tsbStepInto.Visible = (allowedDebuggerCommands & AllowedDebuggerCommands.StepInto)
                    == AllowedDebuggerCommands.StepInto;
                tsbStepOver.Visible = (allowedDebuggerCommands & AllowedDebuggerCommands.StepOver)
                    == AllowedDebuggerCommands.StepOver;
                tsbStepOut.Visible = (allowedDebuggerCommands & AllowedDebuggerCommands.StepOut)
                    == AllowedDebuggerCommands.StepOut;
            });
        }

        private void Debugger_StateChanged(object? sender, DebuggerStateChangedEventArgs e)
        {
            UpdateDebugButtons();
        }

        private void InitializeComponent()
        {
#pragma warning disable 219
            this.tsbStartDebug = new ToolStripButton();
            this.tsbStartWithoutDebug = new ToolStripButton();
            this.tsbCompile = new ToolStripButton();
            this.tsbStopDebug = new ToolStripButton();
            this.tsbBreak = new ToolStripButton();
            this.tsbStepInto = new ToolStripButton();
            this.tsbStepOver = new ToolStripButton();
            this.tsbStepOut = new ToolStripButton();
            this.tsbEvaluateExpression = new ToolStripButton();
            this.tsbRunToCursor = new ToolStripButton();

            this.Items.AddRange(new ToolStripItem[]
            {
                this.tsbCompile, this.tsbStartDebug, this.tsbStartWithoutDebug, this.tsbStopDebug,
                this.tsbBreak, this.tsbStepInto, this.tsbStepOver, this.tsbStepOut, this.tsbRunToCursor, this.tsbEvaluateExpression
            });
            //
            // tsbStartDebug
            //
            this.tsbStartDebug.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsbStartDebug.Name = "tsbStartDebug";
            this.tsbStartDebug.Size = new System.Drawing.Size(23, 22);
            this.tsbStartDebug.ToolTipText = StringConsts.DebuggerStart;
            this.tsbStartDebug.Click += new System.EventHandler(this.StartDebugMenuItem_Click);
            //
            // tsbStartWithoutDebug
            //
            this.tsbStartWithoutDebug.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsbStartWithoutDebug.Name = "tsbStartWithoutDebug";
            this.tsbStartWithoutDebug.Size = new System.Drawing.Size(23, 22);
            this.tsbStartWithoutDebug.ToolTipText = StringConsts.StartWithoutDebugging;
            this.tsbStartWithoutDebug.Click += new System.EventHandler(this.StartWithoutDebugMenuItem_Click);
            //
            // tsbCompile
            //
            this.tsbCompile.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsbCompile.Name = "tsbCompile";
            this.tsbCompile.Size = new System.Drawing.Size(23, 22);
            this.tsbCompile.ToolTipText = StringConsts.DebuggerCompile;
            this.tsbCompile.Click += new System.EventHandler(this.CompileMenuItem_Click);
            //
            // tsbStopDebug
            //
            this.tsbStopDebug.Enabled = false;
            this.tsbStopDebug.Name = "tsbStopDebug";
            this.tsbStopDebug.Size = new System.Drawing.Size(23, 22);
            this.tsbStopDebug.ToolTipText = StringConsts.DebuggerStop;
            this.tsbStopDebug.Click += new System.EventHandler(this.StopDebugMenuItem_Click);
            //
            // tsbBreak
            //
            this.tsbBreak.Enabled = false;
            this.tsbBreak.Name = "tsbBreak";
            this.tsbBreak.Size = new System.Drawing.Size(23, 22);
            this.tsbBreak.ToolTipText = StringConsts.DebuggerBreak;
            this.tsbBreak.Click += new System.EventHandler(this.DebugBreakMenuItem_Click);
            //
            // tsbStepInto
            //
            this.tsbStepInto.Name = "tsbStepInto";
            this.tsbStepInto.Size = new System.Drawing.Size(23, 22);
            this.tsbStepInto.ToolTipText = StringConsts.DebuggerStepInto;
            this.tsbStepInto.Click += new System.EventHandler(this.StepIntoMenuItem_Click);
            //
            // tsbStepOver
            //
            this.tsbStepOver.Name = "tsbStepOver";
            this.tsbStepOver.Size = new System.Drawing.Size(23, 22);
            this.tsbStepOver.ToolTipText = StringConsts.DebuggerStepOver;
            this.tsbStepOver.Click += new System.EventHandler(this.StepOverMenuItem_Click);
            //
            // tsbStepOut
            //
            this.tsbStepOut.Name = "tsbStepOut";
            this.tsbStepOut.Size = new System.Drawing.Size(23, 22);
            this.tsbStepOut.ToolTipText = StringConsts.DebuggerStepOut;
            this.tsbStepOut.Click += new System.EventHandler(this.StepOutMenuItem_Click);
            //
            // tsbEvaluateExpression
            //
            this.tsbEvaluateExpression.Name = "tsbEvaluateExpression";
            this.tsbEvaluateExpression.Size = new System.Drawing.Size(23, 22);
            this.tsbEvaluateExpression.ToolTipText = StringConsts.DebuggerEvaluate;
            this.tsbEvaluateExpression.Visible = false;
            this.tsbEvaluateExpression.Click += new System.EventHandler(this.EvaluateExpressionMenuItem_Click);
            //
            // tsbRunToCursor
            //
            this.tsbRunToCursor.Name = "tsbRunToCursor";
            this.tsbRunToCursor.Size = new System.Drawing.Size(23, 22);
            this.tsbRunToCursor.ToolTipText = StringConsts.RunToCursor;
            this.tsbRunToCursor.Visible = false;
            this.tsbRunToCursor.Click += new System.EventHandler(this.RunToCursorMenuItem_Click);
#pragma warning restore 219

            this.InitImages();
        }

        private void InvokePreStartup()
        {
            DebuggerPreStartup?.Invoke(this, EventArgs.Empty);
            if (CommandsListener == null || !CommandsListener.PreStartup())
            {
                defaultCommands.PreStartup();
            }
        }

        private void StartDebugMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (Debugger.IsStarted)
            {
                if (CommandsListener != null && CommandsListener.Continue())
                {
                    return;
                }

                defaultCommands.Continue();
            }
            else
            {
                if (Debugger.State == DebuggerState.Startup)
                {
                    return;
                }

                InvokePreStartup();

                if (CommandsListener != null && CommandsListener.Start())
                {
                    return;
                }

                defaultCommands.Start();
            }
        }

        private void StartWithoutDebugMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (Debugger.State == DebuggerState.Startup)
            {
                return;
            }

            InvokePreStartup();

            if (CommandsListener != null && CommandsListener.StartWithoutDebug())
            {
                return;
            }

            defaultCommands.StartWithoutDebug();
        }

        private void ContinueMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (CommandsListener != null && CommandsListener.Continue())
            {
                return;
            }

            defaultCommands.Continue();
        }

        private void CompileMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (CommandsListener != null && CommandsListener.Compile())
            {
                return;
            }

            defaultCommands.Compile();
        }

        private void StopDebugMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (CommandsListener != null && CommandsListener.Stop())
            {
                return;
            }

            defaultCommands.Stop();
        }

        private void DebugBreakMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (CommandsListener != null && CommandsListener.Break())
            {
                return;
            }

            defaultCommands.Break();
        }

        private void StepIntoMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (!Debugger.IsStarted)
            {
                InvokePreStartup();
            }

            if (CommandsListener != null && CommandsListener.StepInto())
            {
                return;
            }

            defaultCommands.StepInto();
        }

        private void StepOverMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (!Debugger.IsStarted)
            {
                InvokePreStartup();
            }

            if (CommandsListener != null && CommandsListener.StepOver())
            {
                return;
            }

            defaultCommands.StepOver();
        }

        private void StepOutMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (!Debugger.IsStarted)
            {
                InvokePreStartup();
            }

            if (CommandsListener != null && CommandsListener.StepOut())
            {
                return;
            }

            defaultCommands.StepOut();
        }

        private void EvaluateExpressionMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (CommandsListener != null && CommandsListener.EvaluateExpression())
            {
                return;
            }

            defaultCommands.EvaluateExpression();
        }

        private void RunToCursorMenuItem_Click(object? sender, System.EventArgs e)
        {
            if (CommandsListener != null && CommandsListener.RunToCursor())
            {
                return;
            }

            defaultCommands.RunToCursor();
        }

        private void InitImages()
        {
            tsbStepInto.Image = LoadImage("StepIn");
            tsbStepOver.Image = LoadImage("StepOver");
            tsbStepOut.Image = LoadImage("StepOut");
            tsbBreak.Image = LoadImage("Break");
            tsbStartDebug.Image = LoadImage("StartDebug");
            tsbStartWithoutDebug.Image = LoadImage("StartWithoutDebug");
            tsbCompile.Image = LoadImage("Compile");
            tsbStopDebug.Image = LoadImage("StopDebug");
            tsbEvaluateExpression.Image = LoadImage("Evaluate");
        }

        private void LoadFromResource()
        {
            tsbStartDebug.ToolTipText = StringConsts.DebuggerStart;
            tsbStartWithoutDebug.ToolTipText = StringConsts.StartWithoutDebugging;
            tsbCompile.ToolTipText = StringConsts.DebuggerCompile;
            tsbStopDebug.ToolTipText = StringConsts.DebuggerStop;
            tsbStepInto.ToolTipText = StringConsts.DebuggerStepInto;
            tsbStepOver.ToolTipText = StringConsts.DebuggerStepOver;
            tsbStepOut.ToolTipText = StringConsts.DebuggerStepOut;
            tsbEvaluateExpression.ToolTipText = StringConsts.DebuggerEvaluate;
            tsbRunToCursor.ToolTipText = StringConsts.RunToCursor;
            tsbBreak.ToolTipText = StringConsts.DebuggerBreak;
        }
        #endregion
    }
}
