// Stand-in for the Veldevik.Common library (Veldevik editor core), the parts the script debugger UI (Veldevik.Scripter.Debugger.UI and .Integration) calls:
// range helpers, captions, disposal and scaling helpers, rectangle extensions, themes, a formatted label, the global
// input spy (fed by the application's own message loop here, reporting only) and the Result type of evaluations.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Veldevik.Common
{
    public partial interface IRange
    {
        bool IsEmpty { get; }
    }

    public partial class Range
    {
        public Range(int startX, int startY, int endX, int endY)
            : this(new Point(startX, startY), new Point(endX, endY))
        {
        }

        public bool IsEmpty => StartPoint == EndPoint;

        /// <summary>Moves <paramref name="point"/> for text changed at (<paramref name="x"/>, <paramref name="y"/>);
        /// a point right at the change moves too unless <paramref name="endPoint"/>. True if it moved.</summary>
        public static bool UpdatePos(int x, int y, int deltaX, int deltaY, ref Point point, bool endPoint)
        {
            if (point.Y < y || (point.Y == y && (point.X < x || (endPoint && point.X == x))))
                return false;
            var old = point;
            if (point.Y == y)
                point.X = Math.Max(0, point.X + deltaX);
            point.Y = Math.Max(y, point.Y + deltaY);
            return point != old;
        }
    }

    public static partial class StringConsts
    {
        public static string DebuggerStart = "Start Debugging";
        public static string DebuggerStop = "Stop Debugging";
        public static string DebuggerBreak = "Break All";
        public static string DebuggerContinue = "Continue";
        public static string DebuggerCompile = "Compile";
        public static string DebuggerStepInto = "Step Into";
        public static string DebuggerStepOver = "Step Over";
        public static string DebuggerStepOut = "Step Out";
        public static string DebuggerEvaluate = "Evaluate...";
        public static string DebuggerException = "Exception Thrown";
        public static string StartWithoutDebugging = "Start Without Debugging";
        public static string RunToCursor = "Run To Cursor";
        public static string ToggleBreakpoint = "Toggle Breakpoint";
        public static string SetNextStatement = "Set Next Statement";
        public static string GotoDefinition = "Go To Definition";
        public static string FindReferences = "Find All References";
        public static string FindImplementations = "Find All Implementations";
        public static string UnhandledException = "Unhandled Exception";
        public static string ErrorUpdatePanels = "Cannot update the debugger panels: ";
        public static string EvaluateDlgCaption = "Evaluate Expression";
        public static string EvaluateCaptionEvaluateDlg = "&Evaluate";
        public static string AddWatchCaptionEvaluateDlg = "&Add Watch";
        public static string CloseCaptionEvaluateDlg = "&Close";
    }

    public static class Check
    {
        public static Exception GetEnumValueNotSupportedException(object value) =>
            new NotSupportedException($"{value?.GetType().Name} value '{value}' is not supported.");
    }

    public static class Utilities
    {
        public static void Dispose<T>(ref T obj) where T : class
        {
            (obj as IDisposable)?.Dispose();
            obj = null;
        }
    }

    public static partial class MathUtilities
    {
        public static int Max(int a, int b, int c) => Math.Max(a, Math.Max(b, c));
    }

    public static partial class DisplayScaling
    {
        public static Size AutoScale(Size size) => new Size(AutoScale(size.Width), AutoScale(size.Height));
    }

    /// <summary>An image in its normal or high-DPI form, by the display scale.</summary>
    public class DisplayScaledImage
    {
        private readonly Func<Image> normal;
        private readonly Func<Image> highDpi;
        private Image image;

        public DisplayScaledImage(Func<Image> normal, Func<Image> highDpi)
        {
            this.normal = normal;
            this.highDpi = highDpi;
        }

        public Image Image => image ?? (image = DisplayScaling.Factor > 1.5f ? highDpi() : normal());
    }

    public static class DisplayScalingHelper
    {
        /// <summary>Gives <paramref name="control"/> the font, scaled as the display.</summary>
        public static void SetFont(Control control, Font font) =>
            control.Font = DisplayScaling.Factor == 1 ? font : new Font(font.FontFamily, font.Size * DisplayScaling.Factor, font.Style);
    }

    public static class ColorHelper
    {
        public static Color FromRgb(int rgb) => Color.FromArgb(255, Color.FromArgb(rgb));
    }

    public static class TreeViewHelper
    {
        public static TreeNode GetNodeAtMouseCursor(TreeView treeView) => treeView.GetNodeAt(treeView.PointToClient(Cursor.Position));
    }

    public static class MessageBoxHandler
    {
        public static DialogResult Show(string text) => MessageBox.Show(text, Application.ProductName);
    }

    public static class RectangleExtensions
    {
        public static Rectangle WithX(this Rectangle r, int x) => new Rectangle(x, r.Y, r.Width, r.Height);
        public static Rectangle WithY(this Rectangle r, int y) => new Rectangle(r.X, y, r.Width, r.Height);
        public static Rectangle WithOffset(this Rectangle r, int dx, int dy) => new Rectangle(r.X + dx, r.Y + dy, r.Width, r.Height);

        public static Rectangle Inflated(this Rectangle r, int size)
        {
            r.Inflate(size, size);
            return r;
        }

        public static Rectangle DeflatedWithPadding(this Rectangle r, Padding p) =>
            new Rectangle(r.X + p.Left, r.Y + p.Top, r.Width - p.Horizontal, r.Height - p.Vertical);

        public static Rectangle InflatedWithPadding(this Rectangle r, Padding p) =>
            new Rectangle(r.X - p.Left, r.Y - p.Top, r.Width + p.Horizontal, r.Height + p.Vertical);
    }

    public enum VisualThemeImagesColor
    {
        Light,
        Dark,
    }

    /// <summary>A named colour of a theme.</summary>
    public class VisualThemeColor
    {
        public Color ForeColor { get; set; }
    }

    /// <summary>A set of named colours the controls paint with.</summary>
    public interface IVisualTheme
    {
        VisualThemeColor this[string name] { get; }
        VisualThemeImagesColor ImagesColor { get; }
    }

    public static class VisualThemeConsts
    {
        public const string PopupBackgroundNormalColorInternalName = "PopupBackgroundNormal";
        public const string PopupBackgroundOverlappedColorInternalName = "PopupBackgroundOverlapped";
        public const string ItemBackgroundHoveredColorInternalName = "ItemBackgroundHovered";
        public const string PopupBorderColorInternalName = "PopupBorder";
        public const string ColumnSeparatorColorInternalName = "ColumnSeparator";
        public const string ItemTextNormalColorInternalName = "ItemTextNormal";
        public const string ItemTextOverlappedColorInternalName = "ItemTextOverlapped";
    }

    /// <summary>An image kept as a PNG resource of an assembly (name without ".png").</summary>
    public class ImageDescription
    {
        private Image image;

        public ImageDescription(Assembly assembly, string resourceName)
        {
            Assembly = assembly;
            ResourceName = resourceName;
        }

        public Assembly Assembly { get; }
        public string ResourceName { get; }
        public Image Image => image ?? (image = Image.FromStream(Assembly.GetManifestResourceStream(ResourceName + ".png")));
    }

    /// <summary>A label showing the simple HTML the completion texts use (&lt;br&gt; breaks, other tags dropped).</summary>
    public class FormattedLabel : Label
    {
        public FormattedLabel()
        {
            AutoSize = true;
        }

        public override string Text
        {
            get => base.Text;
            set => base.Text = value == null ? null : Regex.Replace(Regex.Replace(value, "<br ?/?>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", string.Empty);
        }
    }

    /// <summary>Reports the application's mouse and keyboard input to listeners (from its own message loop).</summary>
    public static class InputSpy
    {
        private static readonly List<IInputSpyListener> Listeners = new List<IInputSpyListener>();
        private static readonly Filter MessageFilter = new Filter();

        public interface IInputSpyListener { }

        public interface IInputSpyMouseListener
        {
            bool OnInputSpyMouseDown(InputSpyMouseEventArgs e);
            bool OnInputSpyMouseMove(InputSpyMouseEventArgs e);
            bool OnInputSpyMouseUp(InputSpyMouseEventArgs e);
            bool OnInputSpyMouseWheel(InputSpyMouseEventArgs e);
        }

        public interface IInputSpyKeyboardListener
        {
            bool OnInputSpyKeyDown(InputSpyKeyEventArgs e);
            bool OnInputSpyKeyUp(InputSpyKeyEventArgs e);
        }

        public class InputSpyMouseEventArgs : EventArgs
        {
            public InputSpyMouseEventArgs(Point location, int delta)
            {
                Location = location;
                Delta = delta;
            }

            /// <summary>Screen position of the mouse.</summary>
            public Point Location { get; }
            public int Delta { get; }
        }

        public class InputSpyKeyEventArgs : EventArgs
        {
            public InputSpyKeyEventArgs(Keys keyCode) => KeyCode = keyCode;
            public Keys KeyCode { get; }
        }

        public static void RegisterListener(IInputSpyListener listener)
        {
            if (Listeners.Count == 0)
                Application.AddMessageFilter(MessageFilter);
            Listeners.Add(listener);
        }

        public static void UnregisterListener(IInputSpyListener listener)
        {
            if (Listeners.Remove(listener) && Listeners.Count == 0)
                Application.RemoveMessageFilter(MessageFilter);
        }

        private class Filter : IMessageFilter
        {
            /// <summary>Reports the message to the listeners; it is always passed on (their "handled" answers are not kept).</summary>
            public bool PreFilterMessage(ref Message m)
            {
                var mouse = new InputSpyMouseEventArgs(Control.MousePosition, (short)(m.WParam.ToInt64() >> 16));
                var key = new InputSpyKeyEventArgs((Keys)(int)m.WParam.ToInt64());
                foreach (var l in Listeners.ToArray())
                {
                    var ml = l as IInputSpyMouseListener;
                    var kl = l as IInputSpyKeyboardListener;
                    switch (m.Msg)
                    {
                        case 0x200: ml?.OnInputSpyMouseMove(mouse); break;
                        case 0x201: case 0x204: case 0x207: ml?.OnInputSpyMouseDown(mouse); break;
                        case 0x202: case 0x205: case 0x208: ml?.OnInputSpyMouseUp(mouse); break;
                        case 0x20A: ml?.OnInputSpyMouseWheel(mouse); break;
                        case 0x100: case 0x104: kl?.OnInputSpyKeyDown(key); break;
                        case 0x101: case 0x105: kl?.OnInputSpyKeyUp(key); break;
                    }
                }

                return false;
            }
        }
    }

    public static class Result
    {
        public static Result<T> Ok<T>(T value) => new Result<T>(value, null);
        public static Result<T> Fail<T>(string errorMessage) => new Result<T>(default, errorMessage);
    }

    /// <summary>A value, or the message of why there is none.</summary>
    public class Result<T>
    {
        internal Result(T value, string errorMessage)
        {
            Value = value;
            ErrorMessage = errorMessage;
        }

        public T Value { get; }
        public string ErrorMessage { get; }
        public bool IsFailure => ErrorMessage != null;
    }
}
