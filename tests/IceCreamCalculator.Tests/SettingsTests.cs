/*
 * Starts the main ICCForm in a temporary per-user folder and drives its modal dialogs to check
 * settings, the start-up PIN, the update check, the data script and PIN entry. NewUser points
 * XDG_CONFIG_HOME at a new temp folder that also serves as data folder, and afterwards restores
 * the variable and clears ICEAPI.DataFolder. Drive hooks Application.Idle, so while show() blocks
 * in a modal dialog it closes and counts visible message boxes and runs act once on the first
 * visible T. Static ICCForm settings a test changes are reset in finally blocks, since later tests
 * read them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IceCreamCalculator;
using UpdateServer;
using Xunit;
using static Dialogs;

// Settings that change what the main window shows and survive a restart, the PIN asked at start, the update
// check against the update server's stand-in, the recipe data script, and a PIN repeated wrongly.
public class SettingsTests
{
    static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

    static void Pump()
    {
        // Ten DoEvents passes let the newly shown form handle its queued start-up messages.
        for (int i = 0; i < 10; i++) Application.DoEvents();
    }

    // a new user's settings folder, also the data folder, holding the shipped ingredients
    static void NewUser(Action<string> body)
    {
        // The old value is kept, even when null, so it can be restored afterwards.
        string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "icc-settings-" + Guid.NewGuid().ToString("N"))).FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
        // The data folder needs the ingredients file that sits beside the test binaries.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandardIngredients.ice"), Path.Combine(dir, "StandardIngredients.ice"));
        try { body(dir); }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // Clearing DataFolder keeps later tests from using this folder.
            ICEAPI.DataFolder = null;
        }
    }

    static ICCForm Start(string dir)
    {
        var form = new ICCForm();
        // These statics are set before Show so start-up reads this folder and database.
        ICCForm.DataSameAsExe = false;
        ICEAPI.DataFolder = dir;
        ICCForm.DatabaseFile = Path.Combine(dir, "IceCreamCalculator.db");
        form.Show();
        Pump();
        return form;
    }

    /// <summary>
    /// Returns the shown value of the one DataPanel with this caption; Single throws if there is
    /// none or more than one.
    /// </summary>
    static string Panel(ICCForm f, string caption) => F<Panel>(f, "panelsArea").Controls.OfType<DataPanel>().Single(p => p.Caption == caption).DataValue;

    // runs show(), which opens the modal dialog T, and act(T) once it is up; returns the message boxes closed meanwhile
    static int Drive<T>(Action show, Action<T> act) where T : Form
    {
        int boxes = 0;
        bool done = false;
        EventHandler idle = (s, e) =>
        {
            // Boxes are closed on every idle tick, also after act has run, so boxes shown later
            // are counted too.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.GetType().Name.Contains("MessageBox")).ToList())
            {
                boxes++;
                box.Close();
            }
            var f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
            // done lets act run only once, although Idle fires many times.
            if (f == null || done) return;
            done = true;
            act(f);
        };
        Application.Idle += idle;
        try { show(); }
        finally { Application.Idle -= idle; }
        return boxes;
    }

    static void SetMySql(string connectionString)
    {
        // Writes the MySQL connection string into the user's settings file, which the update check
        // tests rely on.
        using (var ini = new IniFile(ICEAPI.SettingsFileName()))
            ini.Write("MySQL", "ConnectionString", connectionString);
    }

    [Fact]
    public void FahrenheitAndCupsChosenInSettings_ShowInTheMainWindow_AndAfterARestart()
    {
        // The marker's presence is recorded so the finally block can put it back.
        string marker = Path.Combine(Application.StartupPath, "DataFolderIsExeFolder.txt");
        bool hadMarker = File.Exists(marker);
        NewUser(dir =>
        {
            try
            {
                using (var form = Start(dir))
                {
                    Assert.EndsWith(" °C", Panel(form, "Serving temp."));
                    Drive<SettingsForm>(() => F<Button>(form, "settingsButton").PerformClick(), f =>
                    {
                        // Index 1 of the Celsius combo selects Fahrenheit; the volume unit is
                        // chosen by its text.
                        Find<ComboBox>(f, "Celsius").SelectedIndex = 1;
                        var volume = Find<ComboBox>(f, "VolumeIdx");
                        volume.SelectedIndex = volume.Items.IndexOf("cups");
                        ((Button)f.AcceptButton).PerformClick();
                    });
                    Assert.EndsWith(" °F", Panel(form, "Serving temp."));
                    Assert.EndsWith(" cups", Panel(form, LTF.Makes));
                    // closing writes the settings; the unsaved new recipe is not saved
                    EventHandler no = (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.Visible && x.GetType().Name.Contains("MessageBox")).ToList())
                            box.DialogResult = DialogResult.No;
                    };
                    Application.Idle += no;
                    try { form.Close(); }
                    finally { Application.Idle -= no; }
                }
                // Reset to Celsius and the first volume unit, so the second form shows °F and cups
                // only if it reads them back from the saved settings.
                ICCForm.Celsius = true;
                ICCForm.VolumeIdx = 0;
                using (var form = Start(dir))
                {
                    Assert.EndsWith(" °F", Panel(form, "Serving temp."));
                    Assert.EndsWith(" cups", Panel(form, LTF.Makes));
                }
            }
            finally
            {
                ICCForm.Celsius = true;
                ICCForm.VolumeIdx = 0;
                if (hadMarker && !File.Exists(marker))
                    File.WriteAllText(marker, ""); // the closed window deleted it (its data folder was not the exe's)
            }
        });
    }

    [Fact]
    public void PINAskedAtStart_AWrongOneIsRefused_TheRightOneLetsIn()
    {
        NewUser(dir =>
        {
            using (var ini = new IniFile(ICEAPI.SettingsFileName()))
            {
                // Written before start, so the form asks for the PIN while starting.
                ini.Write("Settings", "Use PIN", true);
                ini.Write("Settings", "PIN", "1234");
            }
            ICCForm form = null;
            bool refused = false;
            try
            {
                // Start blocks in the PIN dialog. No button is pressed, because setting Text is
                // enough for the dialog to check the code. The wrong code leaves the dialog open,
                // and the right one closes it.
                int boxes = Drive<PINForm>(() => form = Start(dir), f =>
                {
                    Find<TextBox>(f, "pinTextBox").Text = "1111";
                    refused = f.Visible;
                    Find<TextBox>(f, "pinTextBox").Text = "1234";
                });
                Assert.Equal(1, boxes); // "Wrong PIN code"
                Assert.True(refused);
                Assert.True(form.Visible);
                // After the right PIN the standard recipe is current.
                Assert.Equal(LTF.Standard, form.CurrentRecipe.Name);
            }
            finally
            {
                form?.Dispose();
                // Cleared so later starts are not asked for a PIN.
                ICCForm.UsePIN = false;
                ICCForm.PINCode = "";
            }
        });
    }

    [Fact]
    public void UpdateCheck_ReportsANewerVersion_NotTheSame()
    {
        NewUser(dir =>
        {
            // The server offers a version one higher than the program's, together with a small
            // payload.
            using (var server = new MySqlUpdateServer(ICCForm.VersionID + 1, new byte[] { 1, 2, 3 }))
            {
                SetMySql(server.ConnectionString);
                string serverVer = null, info = null;
                // First check: the dialog opens showing the server's version, and its info text is
                // not the up-to-date message.
                Drive<AutoUpdateForm>(() => AutoUpdateForm.Apply(true, null), f =>
                {
                    serverVer = F<Label>(f, "labelServVer").Text;
                    info = F<Label>(f, "labelInfo").Text;
                    f.Close();
                });
                Assert.Equal((ICCForm.VersionID + 1).ToString(), serverVer);
                Assert.NotEqual(LTF.CurrentVersionIsUpToDate, info);

                // Second check: the server and CheckUpdateVer both hold the current version, so
                // Apply(false, null) returns it without opening the dialog.
                server.Version = ICCForm.VersionID;
                ICCForm.CheckUpdateVer = ICCForm.VersionID;
                bool shown = false;
                int ver = 0;
                Drive<AutoUpdateForm>(() => ver = AutoUpdateForm.Apply(false, null), f => { shown = true; f.Close(); });
                Assert.Equal(ICCForm.VersionID, ver);
                Assert.False(shown);
            }
        });
    }

    [Fact]
    public void UpdateCheck_NoServer_SaysItCanNotConnect()
    {
        NewUser(dir =>
        {
            // Port 0 gets a free loopback port. The listener is stopped again, so nothing accepts
            // when the check connects there.
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start();
            SetMySql("Server=127.0.0.1;Port=" + ((System.Net.IPEndPoint)port.LocalEndpoint).Port + ";User ID=icecream;Password=;");
            port.Stop();
            int ver = 0;
            int boxes = Drive<AutoUpdateForm>(() => ver = AutoUpdateForm.Apply(true, null), f => f.Close());
            // One message box, for the failed connection, and a negative return are expected.
            Assert.Equal(1, boxes);
            Assert.True(ver < 0);
        });
    }

    [Fact]
    public void DataScript_ChangesAFigureTheMainWindowShows()
    {
        NewUser(dir =>
        {
            using (var ini = new IniFile(ICEAPI.SettingsFileName()))
                ini.Write("Settings", "Enable scripts", true);
            File.WriteAllText(Path.Combine(dir, "Data.lua"), "data['POD'] = data['POD'] * 2");
            try
            {
                using (var form = Start(dir))
                {
                    // The test takes this value as the unscripted POD, so the panel must show
                    // twice it with two decimals in invariant culture.
                    double pod = form.CurrentRecipe.GetData(false).Single(d => d.Name == "POD").V;
                    Assert.Equal((2 * pod).ToString("f2", CultureInfo.InvariantCulture), Panel(form, "POD"));
                }
            }
            finally
            {
                ICCForm.EnableScripts = false;
                ICCForm.LUAScript = "";
            }
        });
    }

    // a harmless mistake: the PIN repeated differently is refused and no PIN is set
    [Fact]
    public void SetPIN_RepeatedDifferently_IsRefused()
    {
        string pin = null;
        // Different entries in the two boxes must give one message box, and Apply returns an empty
        // string.
        int boxes = Drive<SetPINForm>(() => pin = SetPINForm.Apply(), f =>
        {
            Find<TextBox>(f, "actualPINTextBox").Text = "1234";
            Find<TextBox>(f, "renewPINTextBox").Text = "1235";
            f.Close();
        });
        Assert.Equal(1, boxes);
        Assert.Equal("", pin);
    }
}
