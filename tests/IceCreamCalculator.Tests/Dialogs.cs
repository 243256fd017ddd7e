using System.Reflection;
using IceCreamCalculator;

// What the job tests share: a form's private fields and buttons, and the modal dialogs the program opens, answered as a
// user would once they show.
static class Dialogs
{
  /// <summary>
  /// Also finds public fields; a name that is no field fails with NullReferenceException.
  /// </summary>
  public static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

  public static void Click(Form f, string button) => F<Button>(f, button).PerformClick();

  // acts on the dialog T once it is shown
  public static void WhenShown<T>(Action<T> act) where T : Form
  {
    var t = new Timer { Interval = 50 };
    t.Tick += (s, e) =>
    {
      var f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
      // Acts on the first tick the dialog is visible, with no extra wait.
      if (f == null) return;
      t.Stop();
      act(f);
    };
    t.Start();
  }

  static Exception failed;

  // answers the next dialog of type T shown (a message box: T = Form, its text in msgbox_text); a failed answer closes the
  // dialogs (all but the main window) and is thrown by Check
  public static void When<T>(Action<T> answer) where T : Form
  {
    // Forms already open are skipped, so only a dialog opened after this call is answered.
    var open = Application.OpenForms.Cast<Form>().ToList();
    var t = new Timer { Interval = 50 };
    t.Tick += (s, e) =>
    {
      // For T = Form only a MessageBoxForm counts; otherwise any open form would match.
      T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && !open.Contains(x) && (typeof(T) != typeof(Form) || x.GetType().Name == "MessageBoxForm"));
      if (f == null) return;
      t.Stop();
      try { answer(f); }
      catch (Exception ex) { failed = failed ?? ex; foreach (Form o in Application.OpenForms.Cast<Form>().Reverse().Where(o => !(o is ICCForm)).ToList()) o.Close(); }
    };
    t.Start();
  }

  public static void Check()
  {
    Exception e = failed;
    // Cleared before throwing, so the next test starts without it.
    failed = null;
    if (e != null) throw new Exception("in a dialog: " + e.Message, e);
  }
}
