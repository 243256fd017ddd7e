/*
 * The behaviour half of the Debug menu: it builds the drop-down items with shortcuts, images and
 * click handlers, and keeps their Enabled state in step with the debugger state and their Visible
 * state in step with the allowed-commands flags. Each click handler first offers the command to
 * CommandsListener and falls back to defaultCommands when there is no listener or it returns
 * false. Starting a run, directly or by stepping from a stopped debugger, first raises
 * DebuggerPreStartup and runs pre-startup. Button refresh happens when the menu opens and when the
 * debugger state changes, always marshalled through the owning tool strip.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Veldevik.Common;

namespace Veldevik.Scripter.Debugger.UI
{
    public partial class DebugMenu : ToolStripMenuItem
    {
        /// <summary>
        /// Refreshing on open also covers state changes whose update Invoke dropped because no tool
        /// strip handle existed yet.
        /// </summary>
        private void DebugMenu_DropDownOpening(object? sender, EventArgs e)
        {
            UpdateDebugButtons();
        }

        /// <summary>
        /// Subscribed and unsubscribed by the Debugger setter, so only the current debugger drives
        /// this refresh.
        /// </summary>
        private void Debugger_StateChanged(object? sender, DebuggerStateChangedEventArgs e)
        {
            UpdateDebugButtons();
        }

        /// <summary>
        /// The AddRange order fixes the drop-down order, so Run to Cursor sits above Evaluate.
        /// InitImages runs last because it sets images on the items created here.
        /// </summary>
        private void InitializeComponent()
        {
            miCompile = new System.Windows.Forms.ToolStripMenuItem();
            miStartDebug = new System.Windows.Forms.ToolStripMenuItem();
            miStartWithoutDebug = new System.Windows.Forms.ToolStripMenuItem();
            miStopDebug = new System.Windows.Forms.ToolStripMenuItem();
            miDebugBreak = new System.Windows.Forms.ToolStripMenuItem();
            miStepInto = new System.Windows.Forms.ToolStripMenuItem();
            miStepOver = new System.Windows.Forms.ToolStripMenuItem();
            miStepOut = new System.Windows.Forms.ToolStripMenuItem();
            miEvaluate = new System.Windows.Forms.ToolStripMenuItem();
            miRunToCursor = new System.Windows.Forms.ToolStripMenuItem();

            this.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCompile,
            this.miStartDebug,
            this.miStartWithoutDebug,
            this.miStopDebug,
            this.miDebugBreak,
            this.miStepInto,
            this.miStepOver,
            this.miStepOut,
            this.miRunToCursor,
            this.miEvaluate});

            //
            // miDebug
            //
            Name = "miDebug";
            Size = new System.Drawing.Size(54, 20);
            Text = "Debug";
            //
            // miCompile
            //
            miCompile.ImageTransparentColor = System.Drawing.Color.Black;
            miCompile.Name = "miCompile";
            miCompile.ShortcutKeys = System.Windows.Forms.Keys.F6;
            miCompile.Size = new System.Drawing.Size(277, 22);
            miCompile.Text = StringConsts.DebuggerCompile;
            miCompile.Click += this.CompileMenuItem_Click;
            //
            // miStartDebug
            //
            miStartDebug.ImageTransparentColor = System.Drawing.Color.Black;
            miStartDebug.Name = "miStartDebug";
            miStartDebug.ShortcutKeys = System.Windows.Forms.Keys.F5;
            miStartDebug.Size = new System.Drawing.Size(277, 22);
            miStartDebug.Text = StringConsts.DebuggerStart;
            miStartDebug.Click += this.StartDebugMenuItem_Click;
            //
            // miStartWithoutDebug
            //
            miStartWithoutDebug.ImageTransparentColor = System.Drawing.Color.Black;
            miStartWithoutDebug.Name = "miStartWithoutDebug";
            miStartWithoutDebug.ShortcutKeys = System.Windows.Forms.Keys.F5 | System.Windows.Forms.Keys.Control;
            miStartWithoutDebug.Size = new System.Drawing.Size(277, 22);
            miStartWithoutDebug.Text = StringConsts.StartWithoutDebugging;
            miStartWithoutDebug.Click += this.StartWithoutDebugMenuItem_Click;
            //
            // miStopDebug
            //
            miStopDebug.Name = "miStopDebug";
            miStopDebug.ShortcutKeys = System.Windows.Forms.Keys.F5 | System.Windows.Forms.Keys.Shift;
            miStopDebug.Size = new System.Drawing.Size(277, 22);
            miStopDebug.Text = StringConsts.DebuggerStop;
            miStopDebug.Click += new System.EventHandler(this.StopDebugMenuItem_Click);
            //
            // miDebugBreak
            //
            miDebugBreak.Name = "miDebugBreak";
            miDebugBreak.Size = new System.Drawing.Size(277, 22);
            miDebugBreak.Text = StringConsts.DebuggerBreak;
            miDebugBreak.Click += this.DebugBreakMenuItem_Click;
            //
            // miStepInto
            //
            miStepInto.Name = "miStepInto";
            miStepInto.ShortcutKeys = System.Windows.Forms.Keys.F11;
            miStepInto.Size = new System.Drawing.Size(277, 22);
            miStepInto.Text = StringConsts.DebuggerStepInto;
            miStepInto.Click += this.StepIntoMenuItem_Click;
            //
            // miStepOver
            //
            miStepOver.Name = "miStepOver";
            miStepOver.ShortcutKeys = System.Windows.Forms.Keys.F10;
            miStepOver.Size = new System.Drawing.Size(277, 22);
            miStepOver.Text = StringConsts.DebuggerStepOver;
            miStepOver.Click += this.StepOverMenuItem_Click;
            //
            // miStepOut
            //
            miStepOut.Name = "miStepOut";
            miStepOut.ShortcutKeys = System.Windows.Forms.Keys.F11 | System.Windows.Forms.Keys.Shift;
            miStepOut.Size = new System.Drawing.Size(277, 22);
            miStepOut.Text = StringConsts.DebuggerStepOut;
            miStepOut.Click += this.StepOutMenuItem_Click;
            //
            // miEvaluate
            //
            miEvaluate.Name = "miEvaluate";
            miEvaluate.ShortcutKeys = System.Windows.Forms.Keys.F9 | System.Windows.Forms.Keys.Shift;
            miEvaluate.Size = new System.Drawing.Size(277, 22);
            miEvaluate.Text = StringConsts.DebuggerEvaluate;
            miEvaluate.Click += this.EvaluateExpressionMenuItem_Click;
            //
            // miRunToCursor
            //
            miRunToCursor.Name = "miRunToCursor";
            miRunToCursor.ShortcutKeys = System.Windows.Forms.Keys.F10 | System.Windows.Forms.Keys.Control;
            miRunToCursor.Size = new System.Drawing.Size(277, 22);
            miRunToCursor.Text = StringConsts.RunToCursor;
            miRunToCursor.Click += this.RunToCursorMenuItem_Click;

            InitImages();
        }

        /// <summary>
        /// LoadImage reads an embedded PNG and chooses between it and its "_HighDpi" variant; Run
        /// to Cursor is left without an image.
        /// </summary>
        private void InitImages()
        {
            miCompile.Image = LoadImage("Compile");

            miStepInto.Image = LoadImage("StepIn");
            miStepOver.Image = LoadImage("StepOver");
            miStepOut.Image = LoadImage("StepOut");
            miDebugBreak.Image = LoadImage("Break");

            miStartDebug.Image = LoadImage("StartDebug");
            miStartWithoutDebug.Image = LoadImage("StartWithoutDebug");
            miStopDebug.Image = LoadImage("StopDebug");

            miEvaluate.Image = LoadImage("Evaluate");
        }

        /// <summary>
        /// Event subscribers are always notified first; the default pre-startup runs unless a
        /// listener exists and its PreStartup returns true.
        /// </summary>
        private void InvokePreStartup()
        {
            DebuggerPreStartup?.Invoke(this, EventArgs.Empty);

            if (CommandsListener is null || !CommandsListener.PreStartup())
                defaultCommands.PreStartup();
        }

        /// <summary>
        /// Control.Invoke needs a created handle, so with no parent strip or no handle the action
        /// is skipped rather than run. Otherwise the call waits until the action has run on the
        /// strip's thread.
        /// </summary>
        private void Invoke(Action action)
        {
            ToolStrip? parent = GetCurrentParent();
            if (parent is null)
                return;

            if (!parent.IsHandleCreated)
                return;

            parent.Invoke(action);
        }

        private void UpdateDebugButtons()
        {
            Invoke(() =>
            {
                // With no debugger the state reads as None; items that also test Debugger for null
                // stay disabled, while the others follow the None rules.
                DebuggerState state = Debugger is not null ? Debugger.State : DebuggerState.None;

                miCompile.Enabled = Debugger is not null && state == DebuggerState.None;
                miStartDebug.Enabled =
                    Debugger is not null && (state == DebuggerState.None || state == DebuggerState.CodeInView);
                miStartWithoutDebug.Enabled = Debugger is not null
                    && state == DebuggerState.None;
                // The Start item reads Continue in every state except None.
                miStartDebug.Text = state == DebuggerState.None ? StringConsts.DebuggerStart :
                    StringConsts.DebuggerContinue;
                miStopDebug.Enabled = state != DebuggerState.None;
                // Stop stays disabled in both the None and NA states.
                miStopDebug.Enabled = state != DebuggerState.None && state != DebuggerState.NA;
                miDebugBreak.Enabled = state == DebuggerState.Executing;
                // Step Into and Step Over are also offered while stopped, but only when the
                // debugger reports the StepInto capability.
                bool caps = Debugger is not null && (Debugger.Capabilities & DebuggerCapabilities.StepInto)
                    != 0;
                miStepOver.Enabled = miStepInto.Enabled = Debugger is not null && (state == DebuggerState.CodeInView
                    || (state == DebuggerState.None && caps));
                miEvaluate.Enabled = state == DebuggerState.CodeInView;
                miStepOut.Enabled = state == DebuggerState.CodeInView;
                // Unlike Compile and Start, this item does not check for a debugger, so it can be
                // enabled in None with no debugger set.
                miRunToCursor.Enabled = state == DebuggerState.CodeInView
                    || state == DebuggerState.None;
            });
        }

        /// <summary>
        /// Visibility depends only on the allowedDebuggerCommands flags, never on debugger state;
        /// an item can be hidden yet still enabled.
        /// </summary>
        private void UpdateDebugButtonsVisibility()
        {
            miStartDebug.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.Start) != 0;
            miStartWithoutDebug.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.StartWithoutDebug) != 0;
            miStopDebug.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.Stop) != 0;
            miDebugBreak.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.Break) != 0;
            miCompile.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.Compile) != 0;
            miStepInto.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.StepInto) != 0;
            miStepOver.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.StepOver) != 0;
            miStepOut.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.StepOut) != 0;
            miEvaluate.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.EvaluateExpression) != 0;
            miRunToCursor.Visible = (allowedDebuggerCommands &
                AllowedDebuggerCommands.RunToCursor) != 0;
        }

        /// <summary>
        /// A listener returning true means it handled the command, and the default is skipped; the
        /// other handlers below follow the same pattern.
        /// </summary>
        private void CompileMenuItem_Click(object? sender, EventArgs e)
        {
            if (CommandsListener is not null && CommandsListener.Compile())
                return;

            defaultCommands.Compile();
        }

        private void StartDebugMenuItem_Click(object? sender, EventArgs e)
        {
            // When a run exists this item means Continue; otherwise it starts one.
            if (Debugger!.IsStarted)
            {
                if (CommandsListener is not null &&
                    CommandsListener.Continue())
                    return;

                defaultCommands.Continue();
            }
            else
            {
                // A start already in progress ignores a second click, so pre-startup never runs
                // twice for one launch.
                if (Debugger.State == DebuggerState.Startup)
                    return;

                InvokePreStartup();

                if (CommandsListener is not null &&
                    CommandsListener.Start())
                    return;

                defaultCommands.Start();
            }
        }

        private void StartWithoutDebugMenuItem_Click(object? sender, EventArgs e)
        {
            // Same guard as Start: ignore the click while the debugger is still starting up.
            if (Debugger!.State == DebuggerState.Startup)
                return;

            InvokePreStartup();

            if (CommandsListener is not null &&
                    CommandsListener.StartWithoutDebug())
                return;

            defaultCommands.StartWithoutDebug();
        }

        private void StopDebugMenuItem_Click(object? sender, EventArgs e)
        {
            if (CommandsListener is not null &&
                CommandsListener.Stop())
                return;

            defaultCommands.Stop();
        }

        private void DebugBreakMenuItem_Click(object? sender, EventArgs e)
        {
            if (CommandsListener is not null &&
                CommandsListener.Break())
                return;

            defaultCommands.Break();
        }

        private void StepIntoMenuItem_Click(object? sender, EventArgs e)
        {
            // Stepping from a stopped debugger begins a run, so pre-startup runs first, as it does
            // for Start.
            if (!Debugger!.IsStarted)
                InvokePreStartup();

            if (CommandsListener is not null &&
                CommandsListener.StepInto())
                return;

            defaultCommands.StepInto();
        }

        private void StepOutMenuItem_Click(object? sender, EventArgs e)
        {
            if (CommandsListener is not null &&
                CommandsListener.StepOut())
                return;

            defaultCommands.StepOut();
        }

        private void StepOverMenuItem_Click(object? sender, EventArgs e)
        {
            // Same as Step Into: a step from a stopped debugger needs pre-startup first.
            if (!Debugger!.IsStarted)
                InvokePreStartup();

            if (CommandsListener is not null &&
                CommandsListener.StepOver())
                return;

            defaultCommands.StepOver();
        }

        private void EvaluateExpressionMenuItem_Click(object? sender, EventArgs e)
        {
            if (CommandsListener is not null &&
                CommandsListener.EvaluateExpression())
                return;

            defaultCommands.EvaluateExpression();
        }

        private void RunToCursorMenuItem_Click(object? sender, EventArgs e)
        {
            if (CommandsListener is not null &&
                CommandsListener.RunToCursor())
                return;

            defaultCommands.RunToCursor();
        }

        /// <summary>
        /// Captions are set from the current resource strings; the Start item shows Start until the
        /// next UpdateDebugButtons, which may switch it to Continue.
        /// </summary>
        private void LoadFromResource()
        {
            miCompile.Text = StringConsts.DebuggerCompile;
            miStartDebug.Text = StringConsts.DebuggerStart;
            miStartWithoutDebug.Text = StringConsts.StartWithoutDebugging;
            miStopDebug.Text = StringConsts.DebuggerStop;
            miStepInto.Text = StringConsts.DebuggerStepInto;
            miStepOver.Text = StringConsts.DebuggerStepOver;
            miEvaluate.Text = StringConsts.DebuggerEvaluate;
            miRunToCursor.Text = StringConsts.RunToCursor;
            miDebugBreak.Text = StringConsts.DebuggerBreak;
        }
    }
}
