using System.Runtime.InteropServices;

namespace IceCreamCalculator
{
  public class IdleTime
  {
    public static uint GetIdleTime()
    {
      LASTINPUTINFO plii = new LASTINPUTINFO();
      plii.cbSize = (uint)Marshal.SizeOf(plii);
      return GetLastInputInfo(ref plii) ? (uint)Environment.TickCount - plii.dwTime : 0U;
    }

    [DllImport("user32.dll")]
    private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

    [StructLayout(LayoutKind.Sequential)]
    private struct LASTINPUTINFO
    {
      [MarshalAs(UnmanagedType.U4)]
      public uint cbSize;
      [MarshalAs(UnmanagedType.U4)]
      public uint dwTime;
    }
  }
}
