namespace IceCreamCalculator
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    ///  The main entry point for the application.
    /// </summary>
    static partial class Program
    {
        public static ICCForm iccForm;
        static Mutex mutex;

        [STAThread]
        static void Main()
        {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            Application.EnableVisualStyles();
            // This must run before any window is created, so it comes ahead of the form.
            Application.SetCompatibleTextRenderingDefault(false);
            if (!CheckMutex())
                // if another process is already running
                return;

            // The form is created only once this process holds the single-instance mutex.
            iccForm = new ICCForm();
            iccForm.Font = new System.Drawing.Font("Segoe UI",
                                        8.25F, System.Drawing.FontStyle.Regular,
                                        System.Drawing.GraphicsUnit.Point);
            Application.Run(iccForm);
        }

        private static bool CheckMutex()
        {
            bool createdNew;
            // Kept in a static field so the named mutex stays alive for the whole run; createdNew
            // is false when another process already holds the name.
            mutex = new Mutex(true, "Ice_Cream_Calculator_Single_Process_Mutex", out createdNew);
            if (!createdNew)
                // if security error or another process is already running
                return false;
            return true;
        }
    }
}
