namespace IceCreamCalculator;

/// <summary>
/// Lets callers switch buffering on controls they do not subclass.
/// </summary>
internal static class DBGRes
{
    // Turns the protected DoubleBuffered property of a control on or off.
    public static void DoubleBuffer(Control control, bool on) =>
        typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(control, on, null);
}
