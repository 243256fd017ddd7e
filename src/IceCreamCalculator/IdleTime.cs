/*
 * Reports how many milliseconds have passed since the program last saw input: a message filter,
 * installed when the class is first used, stamps the tick count on matching messages, and
 * GetIdleTime subtracts that stamp from the current tick count.
 */
using System.Runtime.InteropServices;

namespace IceCreamCalculator
{
  public class IdleTime
  {
    public static uint GetIdleTime()
    {
      LASTINPUTINFO plii = new LASTINPUTINFO();
      plii.cbSize = (uint)Marshal.SizeOf(plii);
      // Unsigned subtraction stays correct when the tick count wraps around: a stamp of 4294967000
      // and a current count of 296 give 592.
      return GetLastInputInfo(ref plii) ? (uint)Environment.TickCount - plii.dwTime : 0U;
    }

    // user32's GetLastInputInfo is not there under Mono: the tick count of the program's last key or mouse message
    static uint lastInput = (uint)Environment.TickCount;
    static IdleTime() => Application.AddMessageFilter(new InputFilter());
    private static bool GetLastInputInfo(ref LASTINPUTINFO plii)
    {
      plii.dwTime = lastInput;
      return true;
    }
    class InputFilter : IMessageFilter
    {
      public bool PreFilterMessage(ref Message m)
      {
        if (m.Msg >= 0x100 && m.Msg <= 0x20E) lastInput = (uint)Environment.TickCount;
        // Returning false lets every message still reach its control as usual.
        return false;
      }
    }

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
