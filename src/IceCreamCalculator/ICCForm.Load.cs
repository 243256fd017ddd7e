/*
 * Restores the calculator's state when the main form loads, and holds the file helpers the rest of
 * the form uses for its saved data. Form1_Load runs in a fixed order. It builds a default recipe,
 * reads the recent-file lists and a script from disk, and applies every setting from the settings
 * INI file to form fields and controls. It then reads formulas from a second INI file and sets up
 * panels, grid layout, balance items and charts, which depend on the names and flags read just
 * before them. Cost, density and most-used lists are text files of alternating name and value
 * lines, and the save methods write the same shape the loaders read back. DoBackups zips the data
 * folder at most once per calendar day, records the time in the settings file and trims the backup
 * folder, while the column region lists and rebuilds the ingredient grid's columns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;


namespace IceCreamCalculator
{
    public partial class ICCForm : Form
    {
        /// <summary>
        /// Runs once when the form loads, and later steps read fields set by earlier ones.
        /// ChartName, GridName and PanelName must come from the settings file before LoadCharts,
        /// LoadGridLayout and the panel setup further down use them.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            legacyRecipe = Recipe2.Standard();            
            ICEAPI.TranslateIngredientNames(legacyRecipe, true);
            toolTip.SetToolTip(barChart, LTF.RightClickForOptions + baa.bgt.v() + LTF.ClickBarToEdit);
            // The title is built by appending, so the version text always follows the existing
            // title. The extra suffix is added after it only when BetaVersion is set.
            this.Text += baa.bgt.HC() + versionText;
            if (BetaVersion)
            {
                this.Text += baa.bgt.HQ();
            }
            // Each recent-list file is optional. A missing file leaves its list unchanged, and
            // lines from a present file are appended to whatever the list already holds.
            if (File.Exists(ICEAPI.RecentFilesName()))
            {
                recentFiles.AddRange(File.ReadAllLines(ICEAPI.RecentFilesName()));
            }
            if (File.Exists(ICEAPI.RecentFileIDS()))
            {
                foreach (string i in File.ReadAllLines(ICEAPI.RecentFileIDS()))
                {
                    int ii;
                    // Ids are parsed with the invariant culture. A line that is not a plain
                    // integer, such as a blank line or "12a", is skipped without stopping the
                    // load.
                    if (int.TryParse(i, NumberStyles.Integer, CultureInfo.InvariantCulture, out ii))
                    {
                        recentRecipeIds.Add(ii);
                    }
                }
            }
            if (File.Exists(ICEAPI.RecentGUIDS()))
            {
                RTAGS.Add(File.ReadAllLines(ICEAPI.RecentGUIDS()));
            }
            // The whole script file is kept as one string in LUAScript. When the file is absent,
            // the field keeps its prior value.
            if (File.Exists(ICEAPI.LUADataScript()))
            {
                LUAScript = File.ReadAllText(ICEAPI.LUADataScript());
            }
            
            // Set before the settings block so the flag is true while the INI is read. Further
            // down it is replaced with the stored value, whose default is also true.
            autoApplyGridSettings = true;
            // Every setting below is read from the same section argument with a typed reader and a
            // default given in each call. The using block disposes the IniFile once all reading is
            // done.
            using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
            {
                Celsius = ini.ReadBool(baa.bgt.Ox(), baa.bgt.oy(), true);

                // DataSameAsExe and, further down, GPTModel use their own current values as
                // defaults, so an absent key leaves them as they were before loading.
                DataSameAsExe = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Oy(), DataSameAsExe);

                // The user name is trimmed, so a stored value made only of spaces becomes empty.
                UserName = ini.ReadString(baa.bgt.Ox(), baa.bgt.oZ(), "").Trim();
                GPTModel = ini.ReadString(baa.bgt.Ox(), "GPTModel", GPTModel);
                RemoveStandardCharts = ini.ReadBool(baa.bgt.Ox(), baa.bgt.oz(), true);
                suppressChanges = true;
                suppressChanges = false;

                HideStandardDatabase = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PA(), false);
                ViewFavourites = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pa(), false);

                // An empty ChartName is later replaced by the built-in ice cream chart's name in
                // LoadCharts, but only when the standard charts are being rewritten.
                ChartName = ini.ReadString(baa.bgt.Ox(), baa.bgt.PB(), "");
                // GridName, IngredientGridName and PanelName share the same default string.
                // PanelName is compared against that string after this block to choose the
                // built-in panels.
                GridName = ini.ReadString(baa.bgt.Ox(), baa.bgt.Pb(), baa.bgt.gR());
                IngredientGridName = ini.ReadString(baa.bgt.Ox(), baa.bgt.PC(), baa.bgt.gR());
                BalanceName = ini.ReadString(baa.bgt.Ox(), baa.bgt.Pc(), "");
                Language = ini.ReadString(baa.bgt.Ox(), baa.bgt.kg(), "");
                LanguagePassword = ini.ReadString(baa.bgt.Ox(), baa.bgt.PD(), "");
                TranslateIngredients = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pd(), true);
                FreezeCurveStandard = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PE(), true);
                FreezeCurveStandard = true; //always use this standard.
                PanelName = ini.ReadString(baa.bgt.Ox(), baa.bgt.Pe(), baa.bgt.gR());

                ResizeAuto = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PF(), true);
                LoadLast = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pf(), true);

                LoadLastFileName = ini.ReadString(baa.bgt.Ox(), baa.bgt.PG(), "");
                LoadLastID = ini.ReadInt(baa.bgt.Ox(), baa.bgt.Pg(), -1);

                ShowFreezeCurve = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PH(), false);
                ShowAddins = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Ph(), false);
                AutomaticBackups = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PI(), true);
                BackupFolder = ini.ReadString(baa.bgt.Ox(), baa.bgt.Pi(), ICEAPI.DefaultBackupPath());

                ShowAllergy = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PJ(), false);
                ShowNutrients = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pj(), false);


                UsePIN = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PK(), false);
                PINCode = ini.ReadString(baa.bgt.Ox(), baa.bgt.Pk(), "");
                // The PIN feature stays on only when the stored code is exactly four characters.
                // An empty or five-character code turns UsePIN off even if the flag was stored as
                // true, and the characters are not checked to be digits here.
                if (PINCode.Length!=4)
                {
                    UsePIN = false;
                }

                EnableScripts = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PL(), false);
                // These five button flags use literal keys and default to true. InitButtons runs
                // right after them, so it sees the loaded values rather than the field defaults.
                ShowBtnOverrun = ini.ReadBool(baa.bgt.Ox(), "ShowBtnOverrun", true);
                ShowBtnPlanning = ini.ReadBool(baa.bgt.Ox(), "ShowBtnPlanning", true);
                ShowBtnProduce = ini.ReadBool(baa.bgt.Ox(), "ShowBtnProduce", true);
                ShowBtnMilkCream = ini.ReadBool(baa.bgt.Ox(), "ShowBtnMilkCream", true);
                ShowBtnRating = ini.ReadBool(baa.bgt.Ox(), "ShowBtnRating", true);
                InitButtons();

                // VolumeIdx is later used to index VolumeUnits in RecreateGrid, so a stored value
                // outside that list's range would fail there.
                VolumeIdx = ini.ReadInt(baa.bgt.Ox(), baa.bgt.Pl(), 0);

                MaxRows = ini.ReadInt(baa.bgt.Ox(), baa.bgt.PM(), 10);


                AutoSizeT = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pm(), true);

                ShowLockedWarning = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PN(), true);
                ShowChartPanel = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pn(), false);
                // A negative GridHeight, including the default -1, means no saved height. After
                // the settings block it is replaced by a third of the free form height.
                GridHeight = ini.ReadInt(baa.bgt.Ox(), baa.bgt.PO(), -1);


                ServingTempIceCream = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.hq(), 75d);
                ServingTempGelato = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.Po(), 69d);
                GlobalOverrun = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.NL(), 25d);

                HomeMachine = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PP(), true);
                NutrientsPer = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.Pp(), 100d);
                EggWeight = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.ke(), 17d);
                CarbsUS = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PQ(), true);
                

                // The stored value replaces the true set just before this block.
                autoApplyGridSettings = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pq(), true);

                AutoArrangePanels = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PR(), true);

                AdjustWithOverrun = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pr(), false);

                // The five ProcW and five ProcX values default to rising series, 1000 to 60000 and
                // 1 to 5. This method only stores them.
                ProcW1 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.PS(), 1000d);
                ProcW2 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.Ps(), 5000d);
                ProcW3 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.PT(), 10000d);
                ProcW4 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.Pt(), 20000d);
                ProcW5 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.PU(), 60000d);

                ProcX1 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.Pu(), 1d);
                ProcX2 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.PV(), 2d);
                ProcX3 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.Pv(), 3d);
                ProcX4 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.PW(), 4d);
                ProcX5 = ini.ReadFloat(baa.bgt.Ox(), baa.bgt.Pw(), 5d);

                // The default font comes from a stored name and size, with a default size of 12.
                // The size is read as a double and narrowed to float for the Font constructor, and
                // the notes box takes the new font at once.
                string DefFontName = ini.ReadString(baa.bgt.Ox(), baa.bgt.PX(), baa.bgt.Do());
                float DefFontSize = (float)ini.ReadFloat(baa.bgt.Ox(), baa.bgt.Px(), 12d);
                DefFont = new Font(DefFontName, DefFontSize);
                notesBox.Font = DefFont;

                // CheckMessageVer keeps the stored value, while CheckUpdateVer is raised to at
                // least VersionID. For example, a stored 100 with VersionID 105 gives
                // CheckMessageVer 100 and CheckUpdateVer 105, and a missing key gives VersionID
                // for both.
                CheckUpdateVer = ini.ReadInt(baa.bgt.Ox(), baa.bgt.PY(), VersionID);
                CheckMessageVer = CheckUpdateVer;
                
                if (VersionID > CheckUpdateVer)
                {
                    CheckUpdateVer = VersionID;
                }


                int ww = ini.ReadInt(baa.bgt.Ox(), baa.bgt.dH(), 1178);
                int hh = ini.ReadInt(baa.bgt.Ox(), baa.bgt.dg(), 1000);

                int mwx = ini.ReadInt(baa.bgt.Ox(), baa.bgt.Py(), -1);
                int mwy = ini.ReadInt(baa.bgt.Ox(), baa.bgt.PZ(), -1);
                bool wz = ini.ReadBool(baa.bgt.Ox(), baa.bgt.Pz(), true);

                this.Width = ww;
                this.Height = hh;
                // A position is applied when either coordinate is non-negative. A stored pair such
                // as -1, 50 still switches to manual placement with Location (-1, 50), while -1,
                // -1 leaves the designer's start position.
                if ((mwx >= 0) || (mwy >= 0))
                {
                    this.StartPosition = FormStartPosition.Manual;
                    this.Location = new Point(mwx, mwy);
                }
                // Maximized is the default when the key is absent. The size and location above are
                // set first, before the state changes.
                if (wz) this.WindowState = FormWindowState.Maximized;

                int ii = ini.ReadInt(baa.bgt.Ox(), baa.bgt.pA(), 550);

                // The splitter distance has a floor of two thirds of the container's current
                // width, computed with integer division. With a 1200-pixel container the floor is
                // 800, so a stored 550 becomes 800 while 900 stays.
                if (ii < (2 * panelsSplitContainer.Width / 3))
                {
                    ii = 2 * panelsSplitContainer.Width / 3;
                }

                panelsSplitContainer.SplitterDistance = ii;
            }
      

            // Each section of the formulas file becomes one Formula named after the section and
            // read with four keys, and the third value defaults to 2 when missing. Formulas are
            // appended, so entries already in the list remain.
            using (IniFile iniFormulas = new IniFile(ICEAPI.FormulasFileName()))
            {

                foreach (string s in iniFormulas.Sections)
                {
                    string Formula = iniFormulas.ReadString(s, baa.bgt.MB(), "");
                    string Defs = iniFormulas.ReadString(s, baa.bgt.pa(), "");
                    int ut = iniFormulas.ReadInt(s, baa.bgt.pB(), 2);
                    string gd = iniFormulas.ReadString(s, baa.bgt.eV(), "");

                    Formulas.Add(new Formula(s, Formula, ut, Defs, gd));
                }

            }

            // A PanelName that is empty or equal to the shared default string selects the built-in
            // panels. Any other name loads panels from the default panels file, not from a file
            // named after PanelName.
            if ((PanelName == baa.bgt.gR()) || (PanelName == ""))
            {
                AddStandardPanels();
            }
            else
            {
                LoadPanelsFromFile(ICEAPI.PanelsDefaultFileName());
            }
            // The layout is chosen by GridName, which the settings block has just set.
            LoadGridLayout(GridName);

            LoadBalanceItems();
            
            // Example: a Height of 1000 with toolbar heights of 40 and 30 gives (1000 - 40 - 30) /
            // 3 = 310 pixels, using integer division.
            if (GridHeight<0)
            {
                GridHeight = (this.Height - toolbarPanel.Height - recipeToolbar.Height) / 3;
            }

            ingredientGrid.Size = new Size(ingredientGrid.Width, GridHeight);    //filling the height with 3 grids.
            
            newTabTab.ToolTipText = LTF.NewTab;
            toolTip.SetToolTip(wizardButton, LTF.IceCreamWizard + baa.bgt.v() + LTF.RecipeGenerator);

            // Charts load after the settings because LoadCharts relies on RemoveStandardCharts and
            // ChartName. ignoreSplitterMove is cleared only at the very end, after the
            // SplitterDistance assignment above.
            LoadCharts();
            ignoreSplitterMove = false;

        }

        /// <summary>
        /// Replaces the balance key list with eleven built-in keys in a fixed order. It clears the
        /// list first, so calling it twice does not duplicate entries.
        /// </summary>
        private void SetDefaultBalanceItems()
        {
            DataStringKeys.Clear();
            DataStringKeys.Add(baa.bgt.Jc());
            DataStringKeys.Add(baa.bgt.JB());
            DataStringKeys.Add(baa.bgt.JC());
            DataStringKeys.Add(baa.bgt.pb());
            DataStringKeys.Add(baa.bgt.oY());
            DataStringKeys.Add(baa.bgt.pC());
            DataStringKeys.Add(baa.bgt.pc());
            DataStringKeys.Add(baa.bgt.pD());
            DataStringKeys.Add(baa.bgt.pd());
            DataStringKeys.Add(baa.bgt.hO());
            DataStringKeys.Add(baa.bgt.NL());
        }

        /// <summary>
        /// Reads one balance key per line from a data-folder file, trimming each line and skipping
        /// blank ones. A file holding only blank lines leaves the list empty; the built-in defaults
        /// are used only when the file does not exist.
        /// </summary>
        private void LoadBalanceItems()
        {
            DataStringKeys.Clear();
            if (File.Exists(ICEAPI.DataFolder + baa.bgt.pE()))
            {
                foreach (string s in File.ReadAllLines(ICEAPI.DataFolder + baa.bgt.pE()))
                {
                    if (s.Trim() != "")
                    {
                        DataStringKeys.Add(s.Trim());
                    }
                }
            }
            else
            {
                SetDefaultBalanceItems();
            }
        }

        /// <summary>
        /// Rebuilds the chart drop-down from the chart files in the data folder. When
        /// RemoveStandardCharts is set, the three built-in charts are first saved under their own
        /// file names and the flag is cleared, so later calls in this session skip that step.
        /// </summary>
        private void LoadCharts()
        {
            chartComboBox.Items.Clear();

            if (RemoveStandardCharts)
            {
                ICCChart iceCream = ICCChart.GetChartIceCream();
                ICCChart gelato = ICCChart.GetChartGelato();
                ICCChart sorbet = ICCChart.GetChartSorbet();
                iceCream.SaveToFile(iceCream.FileName);
                gelato.SaveToFile(gelato.FileName);
                sorbet.SaveToFile(sorbet.FileName);
                if (ChartName == "")
                {
                    ChartName = iceCream.Name;
                }

            }
            RemoveStandardCharts = false;
            // Files matching the pattern are all loaded and then ordered with ICCChart.CompareTo.
            // The drop-down order therefore does not depend on the order Directory.GetFiles
            // returns.
            string[] files1 = Directory.GetFiles(ICEAPI.DataFolder, baa.bgt.pe());
            List<ICCChart> ICCCharts1 = new List<ICCChart>();
            
            foreach (string f in files1)
            {
                ICCChart ic = ICCChart.LoadFromFile(f);
                ICCCharts1.Add(ic);
            }
            ICCCharts1.Sort((a, b) => a.CompareTo(b));
            
            foreach (ICCChart ic in ICCCharts1)
            {
                chartComboBox.Items.Add(ic);
            }
            // FindChartByName supplies the item for ChartName. suppressChartSelection is raised
            // only around this assignment, so the selection made during loading happens while the
            // flag is set.
            suppressChartSelection = true;
            chartComboBox.SelectedItem = FindChartByName(ChartName);
            suppressChartSelection = false;
           
           
        }

        
        /// <summary>
        /// Fills the shared MostUsed map from a file of alternating lines, an ingredient name
        /// followed by its use count. For example, the lines "Milk" and "12" set MostUsed["Milk"]
        /// to 12, but only if DB has that key. Existing entries are kept or overwritten rather than
        /// cleared. A count that int.Parse rejects, or a final name with no count line, throws, and
        /// the empty catch ends the loop keeping the pairs read so far.
        /// </summary>
        public static void LoadMostUsedIngredients()
        {
            string f = ICEAPI.DataFolder + baa.bgt.pF();
            List<string> AllLines = new List<string>();
            if (File.Exists(f))
            {
                AllLines.AddRange(File.ReadAllLines(f));
            }
            try
            {
                for (int i = 0; i < AllLines.Count; i += 2)
                {

                    string nm = AllLines[i];
                    int ct = int.Parse(AllLines[i + 1], CultureInfo.InvariantCulture);
                    if (DB.ContainsKey(nm))
                    {

                        MostUsed[nm] = ct;
                    }
                }

            }
            catch
            {

            }

        }
        /// <summary>
        /// Clears and refills CostStandard and DensityStandard from two data-folder files, each
        /// laid out as a name line then a value line. Values go through ICEAPI.GetWeight, and a
        /// pair whose value it rejects is skipped while the loop continues. A missing file leaves
        /// its dictionary empty. An odd line count throws at the last index, and the catch absorbs
        /// it after the earlier pairs are stored. A repeated name keeps the later value.
        /// </summary>
        public static void LoadCostStandard()
        {
            CostStandard.Clear();
            DensityStandard.Clear();
            string f = ICEAPI.DataFolder + baa.bgt.pf();
            List<string> AllLines = new List<string>();
            if (File.Exists(f))
            {
                AllLines.AddRange(File.ReadAllLines(f));
            }
            try
            {
                for (int i = 0; i < AllLines.Count; i += 2)
                {

                    string nm = AllLines[i];
                    double c;
                    if (ICEAPI.GetWeight(AllLines[i + 1], out c))
                    {
                        CostStandard[nm] = c;
                    }
                }

            }
            catch
            {

            }

            // The density file uses the same pair format. AllLines is replaced with a new list so
            // no cost lines carry over into this pass.
            f = ICEAPI.DataFolder + baa.bgt.pG();
            AllLines = new List<string>();
            if (File.Exists(f))
            {
                AllLines.AddRange(File.ReadAllLines(f));
            }
            try
            {
                for (int i = 0; i < AllLines.Count; i += 2)
                {

                    string nm = AllLines[i];
                    double d;
                    if (ICEAPI.GetWeight(AllLines[i + 1], out d))
                    {
                        DensityStandard[nm] = d;
                    }
                }

            }
            catch
            {

            }

        }


        /// <summary>
        /// Writes both dictionaries back in the pair format LoadCostStandard reads, using the
        /// invariant culture and the format from baa.bgt.lc(). Entries with a value of zero or
        /// below are left out, so setting a cost to 0 drops it from the file on the next load. Each
        /// file is rewritten whole.
        /// </summary>
        public static void SaveCostStandard()
        {
            StringBuilder sb = new StringBuilder();
            foreach (var v in CostStandard)
            {
                if (v.Value > 0)
                {
                    sb.AppendLine(v.Key);
                    sb.AppendLine(v.Value.ToString(baa.bgt.lc(), CultureInfo.InvariantCulture)); //don't want 3,25 :)
                }
            }
            File.WriteAllText(ICEAPI.DataFolder + baa.bgt.pf(), sb.ToString());
            sb = new StringBuilder();
            foreach (var v in DensityStandard)
            {
                if (v.Value > 0)
                {
                    sb.AppendLine(v.Key);
                    sb.AppendLine(v.Value.ToString(baa.bgt.lc(), CultureInfo.InvariantCulture)); //don't want 3,25 :)
                }
            }
            File.WriteAllText(ICEAPI.DataFolder + baa.bgt.pG(), sb.ToString());
        }

        private void SaveFavourites()
        {
            // Writes one favourite per line, replacing the previous file.
            File.WriteAllLines(ICEAPI.DataFolder + baa.bgt.pg(), Favourites.ToArray());
        }

        /// <summary>
        /// Appends the file's lines to Favourites without clearing the list, so it expects an empty
        /// list; a second call appends every line again. A missing file leaves the list as it is.
        /// </summary>
        private void LoadFavourites()
        {
            string f = ICEAPI.DataFolder + baa.bgt.pg();
            if (File.Exists(f))
            {
                Favourites.AddRange(File.ReadAllLines(f));
            }
        }
        /// <summary>
        /// Rereads the two backup settings from the settings file before acting, so a change saved
        /// there since startup takes effect without a restart. Any exception from DoBackup is shown
        /// in a message box with its message appended, rather than passed to the caller.
        /// </summary>
        private void DoBackups()
        {
            using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
            {
                AutomaticBackups = ini.ReadBool(baa.bgt.Ox(), baa.bgt.PI(), true);
                BackupFolder = ini.ReadString(baa.bgt.Ox(), baa.bgt.Pi(), ICEAPI.DefaultBackupPath());
            }

            if (AutomaticBackups)
                try
                {
                    DoBackup();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(baa.bgt.pH() + ex.Message);
                }
        }

        /// <summary>
        /// Backs up at most once per calendar day. The archive name uses the current time's ticks,
        /// taken before the settings are read, and the last backup time is stored as ticks in the
        /// settings file. If that value is zero, missing or negative, or falls on a different
        /// calendar day than now, the data folder is zipped and the current ticks are written. For
        /// example, a last backup at 23:50 and a call at 00:10 the next day give a new archive,
        /// while two calls on the same day give one.
        /// </summary>
        private void DoBackup()
        {
            DateTime startTime = DateTime.Now;
            
            string srcFolder = ICEAPI.DataFolder;
            // A missing backup folder is reported and nothing is written; the folder is not
            // created here.
            if (!Directory.Exists(BackupFolder))
            {
                MessageBox.Show(baa.bgt.ph() + BackupFolder);
                return;
            }
            
            string tarFile = BackupFolder + baa.bgt.Ng() + startTime.Ticks.ToString() + baa.bgt.pI(); ;
            using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
            {
                long ticks = ini.ReadLong(baa.bgt.Ox(), baa.bgt.pi(), 0);
                if (ticks > 0 )
                {
                    startTime = new DateTime(ticks);
                }
                if ((ticks <= 0) || (DateDifferentDays(startTime, DateTime.Now)))
                {
                    CreateFromDirectory(srcFolder, tarFile, CompressionLevel.Fastest, true, Encoding.UTF8);
                    ini.Write(baa.bgt.Ox(), baa.bgt.pi(), DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture));
                }
            }

            List<string> lst = new List<string>();
            lst.AddRange(Directory.GetFiles(BackupFolder, baa.bgt.pJ()));
            lst.Sort();
            // When more than 14 files match the pattern, only the first name in sorted string
            // order is deleted. Each call therefore removes at most one file, so a count of 20
            // drops to 19 after one call.
            if (lst.Count > 14)
            {
                File.Delete(lst[0]);
            }
        }
        /// <summary>
        /// Builds the zip in a temporary file first, then copies it over the destination,
        /// overwriting any file with that name, and deletes the temporary file. Files are gathered
        /// recursively from the source folder, and names come from GetEntryNames, so index i
        /// matches in both arrays. Each path is upper-cased only for the filter, which leaves out
        /// files ending with either of two suffixes or containing a given substring. The entry
        /// keeps the file's original case.
        /// </summary>
        public static void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName, CompressionLevel compressionLevel, bool includeBaseDirectory, Encoding entryNameEncoding)
        {
            string tmp = Path.GetTempFileName();
            string[] files = Directory.GetFiles(sourceDirectoryName, baa.bgt.lb(), SearchOption.AllDirectories);
            string[] names = GetEntryNames(files, sourceDirectoryName, includeBaseDirectory);
            using (FileStream zipFileToOpen = new FileStream(tmp, FileMode.Create))
            {
                using (ZipArchive archive = new ZipArchive(zipFileToOpen, ZipArchiveMode.Create))
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        string f = files[i].ToUpperInvariant();
                        if ((!(f.EndsWith(baa.bgt.pj()) || (f.EndsWith(baa.bgt.pK())))) && (!f.Contains(baa.bgt.pk())))
                        {
                            archive.CreateEntryFromFile(files[i], names[i], compressionLevel);
                        }
                    }
                }
            }
            File.Copy(tmp, destinationArchiveFileName, true);
            File.Delete(tmp);
        }

        /// <summary>
        /// Turns full file paths into zip entry names by cutting the same number of characters from
        /// the front of each. With includeBaseName the cut stops at the source folder's parent, so
        /// the folder's own name stays in the entry, and a separator is counted when the prefix
        /// does not already end with one. Example: source C:\Data and file C:\Data\a.txt give
        /// "a.txt" (8 characters cut) without the base name, and "Data\a.txt" with it, since the
        /// parent C:\ is 3 characters and already ends in a separator.
        /// </summary>
        public static string[] GetEntryNames(string[] names, string sourceFolder, bool includeBaseName)
        {
            if (names == null || names.Length == 0)
                return new string[0];

            if (includeBaseName)
                sourceFolder = Path.GetDirectoryName(sourceFolder);

            // A null or empty folder, which GetDirectoryName returns for a root, cuts nothing.
            // Every path must begin with the folder text for the cut to line up.
            int length = string.IsNullOrEmpty(sourceFolder) ? 0 : sourceFolder.Length;
            if (length > 0 && sourceFolder[length - 1] != Path.DirectorySeparatorChar && sourceFolder[length - 1] != Path.AltDirectorySeparatorChar)
                length++;

            string[] result = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
                result[i] = names[i].Substring(length);

            return result;
        }


        /// <summary>
        /// Compares only year, month and day, so two times on the same date are equal whatever
        /// their hours. The values are compared as given, with no conversion between local and UTC
        /// time.
        /// </summary>
        private bool DateDifferentDays(DateTime d1, DateTime d2)
        {
            if ((d1.Year == d2.Year) && (d1.Month == d2.Month) && (d1.Day == d2.Day))
            {
                return false;
            }
            return true;
        }

        #region ColumnGrid
        /// <summary>
        /// Lists 45 column ids for the primary layout in display order, each with a key, an IDS
        /// value, a flag, a width in pixels and a second flag. Only the first three entries have
        /// the last flag set, and fourteen have the middle flag set.
        /// </summary>
        private List<GridCache> GridPrimary()
        {
            List<GridCache> cols = new List<GridCache>() {
                new GridCache(baa.bgt.nd(), IceCreamCalculator.ICEAPI.IDS.Ingredient, true, 200, true),
                new GridCache(baa.bgt.HJ(), IceCreamCalculator.ICEAPI.IDS.Weight, true, 100, true),
                new GridCache(baa.bgt.pL(), IceCreamCalculator.ICEAPI.IDS.Percent, true, 50, true),
                new GridCache(baa.bgt.pl(), IceCreamCalculator.ICEAPI.IDS.Min, true, 75, false), 
                new GridCache(baa.bgt.pM(), IceCreamCalculator.ICEAPI.IDS.Max, true, 75, false),
                new GridCache(baa.bgt.IP(), IceCreamCalculator.ICEAPI.IDS.Volume, true, 75, false),
                new GridCache(baa.bgt.pm(), IceCreamCalculator.ICEAPI.IDS.WWater, false, 70, false),
                new GridCache(baa.bgt.hi(), IceCreamCalculator.ICEAPI.IDS.Category, false, 100, false),
                new GridCache(baa.bgt.pN(), IceCreamCalculator.ICEAPI.IDS.ButterFat, false, 70, false), 
                new GridCache(baa.bgt.pn(), IceCreamCalculator.ICEAPI.IDS.CocoaFat, false, 70, false),
                new GridCache(baa.bgt.JY(), IceCreamCalculator.ICEAPI.IDS.Fat, false, 50, false),
                new GridCache(baa.bgt.Lj(), IceCreamCalculator.ICEAPI.IDS.TotalFat, true, 70, false),
                new GridCache(baa.bgt.hk(), IceCreamCalculator.ICEAPI.IDS.Protein, false, 70, false),
                new GridCache(baa.bgt.Hj(), IceCreamCalculator.ICEAPI.IDS.Sugar, true, 70, false),
                new GridCache(baa.bgt.hl(), IceCreamCalculator.ICEAPI.IDS.Lactose, false, 70, false),
                new GridCache(baa.bgt.pO(), IceCreamCalculator.ICEAPI.IDS.TotalSugar, false, 100, false),
                new GridCache(baa.bgt.hM(), IceCreamCalculator.ICEAPI.IDS.MSNF, true, 50, false),
                new GridCache(baa.bgt.po(), IceCreamCalculator.ICEAPI.IDS.OtherSolids, true, 100, false),
                new GridCache(baa.bgt.pP(), IceCreamCalculator.ICEAPI.IDS.CocoaSolids, false, 100, false),
                new GridCache(baa.bgt.hn(), IceCreamCalculator.ICEAPI.IDS.Stabilizers, false, 100, false),
                new GridCache(baa.bgt.hO(), IceCreamCalculator.ICEAPI.IDS.Emulsifiers, false, 100, false),
                new GridCache(baa.bgt.IA(), IceCreamCalculator.ICEAPI.IDS.TSNF, false, 50, false), 
                new GridCache(baa.bgt.pp(), IceCreamCalculator.ICEAPI.IDS.TotalSolids, true, 100, false),
                new GridCache(baa.bgt.hp(), IceCreamCalculator.ICEAPI.IDS.Salt, false, 50, false),
                new GridCache(baa.bgt.hQ(), IceCreamCalculator.ICEAPI.IDS.Alcohol, false, 70, false),
                new GridCache(baa.bgt.hP(), IceCreamCalculator.ICEAPI.IDS.Water, false, 70, false), 
                new GridCache(baa.bgt.OC(), IceCreamCalculator.ICEAPI.IDS.FWater, true, 70, false), 
                new GridCache(baa.bgt.pQ(), IceCreamCalculator.ICEAPI.IDS.KCAL, false, 50, false),
                new GridCache(baa.bgt.pq(), IceCreamCalculator.ICEAPI.IDS.KJ, false, 50, false),
                new GridCache(baa.bgt.pR(), IceCreamCalculator.ICEAPI.IDS.AddedHF, false, 50, false),
                new GridCache(baa.bgt.pr(), IceCreamCalculator.ICEAPI.IDS.AddedPAC, false, 50, false),
                new GridCache(baa.bgt.pS(), IceCreamCalculator.ICEAPI.IDS.AddedPOD, false, 50, false), 
                new GridCache(baa.bgt.hq(), IceCreamCalculator.ICEAPI.IDS.HF, false, 50, false),
                new GridCache(baa.bgt.HK(), IceCreamCalculator.ICEAPI.IDS.PAC, true, 50, false),
                new GridCache(baa.bgt.Hk(), IceCreamCalculator.ICEAPI.IDS.POD, true, 50, false),
                new GridCache(baa.bgt.Ia(), IceCreamCalculator.ICEAPI.IDS.Cost, false, 50, false),
                new GridCache(baa.bgt.ps(), IceCreamCalculator.ICEAPI.IDS.CostKg, false, 50, false),
                new GridCache(baa.bgt.pT(), IceCreamCalculator.ICEAPI.IDS.Custom, false, 50, false),
                new GridCache(baa.bgt.pt(), IceCreamCalculator.ICEAPI.IDS.User1, false, 75, false),
                new GridCache(baa.bgt.pU(), IceCreamCalculator.ICEAPI.IDS.User2, false, 75, false), 
                new GridCache(baa.bgt.pu(), IceCreamCalculator.ICEAPI.IDS.User3, false, 75, false),
                new GridCache(baa.bgt.pV(), IceCreamCalculator.ICEAPI.IDS.User4, false, 75, false), 
                new GridCache(baa.bgt.pv(), IceCreamCalculator.ICEAPI.IDS.User5, false, 75, false),
                new GridCache(baa.bgt.pW(), IceCreamCalculator.ICEAPI.IDS.User6, false, 75, false), 
                new GridCache(baa.bgt.MB(), IceCreamCalculator.ICEAPI.IDS.Formula, false, 75, false) 
            };
            return cols;
        }

        /// <summary>
        /// Holds the same 45 column ids as GridPrimary, but the last five here are Volume, Formula,
        /// Min, Max and CostKg. Only Ingredient, Weight, TotalFat, Sugar and TotalSolids have the
        /// middle flag set, so the two lists differ in order and flags but not in which columns
        /// exist.
        /// </summary>
        private List<GridCache> GridSecondary()
        {
            List<GridCache> cols = new List<GridCache>() {
                new GridCache(baa.bgt.nd(), IceCreamCalculator.ICEAPI.IDS.Ingredient, true, 200, true),
                new GridCache(baa.bgt.HJ(), IceCreamCalculator.ICEAPI.IDS.Weight, true, 100, true), 
                new GridCache(baa.bgt.pL(), IceCreamCalculator.ICEAPI.IDS.Percent, false, 50, true),
                new GridCache(baa.bgt.pm(), IceCreamCalculator.ICEAPI.IDS.WWater, false, 70, false),
                new GridCache(baa.bgt.hi(), IceCreamCalculator.ICEAPI.IDS.Category, false, 100, false),
                new GridCache(baa.bgt.pN(), IceCreamCalculator.ICEAPI.IDS.ButterFat, false, 70, false), 
                new GridCache(baa.bgt.pn(), IceCreamCalculator.ICEAPI.IDS.CocoaFat, false, 70, false), 
                new GridCache(baa.bgt.JY(), IceCreamCalculator.ICEAPI.IDS.Fat, false, 50, false),
                new GridCache(baa.bgt.Lj(), IceCreamCalculator.ICEAPI.IDS.TotalFat, true, 70, false),
                new GridCache(baa.bgt.hk(), IceCreamCalculator.ICEAPI.IDS.Protein, false, 70, false),
                new GridCache(baa.bgt.Hj(), IceCreamCalculator.ICEAPI.IDS.Sugar, true, 70, false), 
                new GridCache(baa.bgt.hl(), IceCreamCalculator.ICEAPI.IDS.Lactose, false, 70, false), 
                new GridCache(baa.bgt.pO(), IceCreamCalculator.ICEAPI.IDS.TotalSugar, false, 100, false), 
                new GridCache(baa.bgt.hM(), IceCreamCalculator.ICEAPI.IDS.MSNF, false, 50, false),
                new GridCache(baa.bgt.po(), IceCreamCalculator.ICEAPI.IDS.OtherSolids, false, 100, false), 
                new GridCache(baa.bgt.pP(), IceCreamCalculator.ICEAPI.IDS.CocoaSolids, false, 100, false), 
                new GridCache(baa.bgt.hn(), IceCreamCalculator.ICEAPI.IDS.Stabilizers, false, 100, false), 
                new GridCache(baa.bgt.hO(), IceCreamCalculator.ICEAPI.IDS.Emulsifiers, false, 100, false), 
                new GridCache(baa.bgt.IA(), IceCreamCalculator.ICEAPI.IDS.TSNF, false, 50, false),
                new GridCache(baa.bgt.pp(), IceCreamCalculator.ICEAPI.IDS.TotalSolids, true, 100, false),
                new GridCache(baa.bgt.hp(), IceCreamCalculator.ICEAPI.IDS.Salt, false, 50, false),
                new GridCache(baa.bgt.hQ(), IceCreamCalculator.ICEAPI.IDS.Alcohol, false, 70, false), 
                new GridCache(baa.bgt.hP(), IceCreamCalculator.ICEAPI.IDS.Water, false, 70, false), 
                new GridCache(baa.bgt.OC(), IceCreamCalculator.ICEAPI.IDS.FWater, false, 70, false), 
                new GridCache(baa.bgt.pQ(), IceCreamCalculator.ICEAPI.IDS.KCAL, false, 50, false), 
                new GridCache(baa.bgt.pq(), IceCreamCalculator.ICEAPI.IDS.KJ, false, 50, false),
                new GridCache(baa.bgt.pR(), IceCreamCalculator.ICEAPI.IDS.AddedHF, false, 50, false),
                new GridCache(baa.bgt.pr(), IceCreamCalculator.ICEAPI.IDS.AddedPAC, false, 50, false),
                new GridCache(baa.bgt.pS(), IceCreamCalculator.ICEAPI.IDS.AddedPOD, false, 50, false),
                new GridCache(baa.bgt.hq(), IceCreamCalculator.ICEAPI.IDS.HF, false, 50, false),
                new GridCache(baa.bgt.HK(), IceCreamCalculator.ICEAPI.IDS.PAC, false, 50, false), 
                new GridCache(baa.bgt.Hk(), IceCreamCalculator.ICEAPI.IDS.POD, false, 50, false), 
                new GridCache(baa.bgt.Ia(), IceCreamCalculator.ICEAPI.IDS.Cost, false, 50, false),
                new GridCache(baa.bgt.pT(), IceCreamCalculator.ICEAPI.IDS.Custom, false, 50, false),
                new GridCache(baa.bgt.pt(), IceCreamCalculator.ICEAPI.IDS.User1, false, 75, false), 
                new GridCache(baa.bgt.pU(), IceCreamCalculator.ICEAPI.IDS.User2, false, 75, false), 
                new GridCache(baa.bgt.pu(), IceCreamCalculator.ICEAPI.IDS.User3, false, 75, false),
                new GridCache(baa.bgt.pV(), IceCreamCalculator.ICEAPI.IDS.User4, false, 75, false), 
                new GridCache(baa.bgt.pv(), IceCreamCalculator.ICEAPI.IDS.User5, false, 75, false),
                new GridCache(baa.bgt.pW(), IceCreamCalculator.ICEAPI.IDS.User6, false, 75, false),
                new GridCache(baa.bgt.IP(), IceCreamCalculator.ICEAPI.IDS.Volume, false, 75, false),
                new GridCache(baa.bgt.MB(), IceCreamCalculator.ICEAPI.IDS.Formula, false, 75, false), 
                new GridCache(baa.bgt.pl(), IceCreamCalculator.ICEAPI.IDS.Min, false, 75, false), 
                new GridCache(baa.bgt.pM(), IceCreamCalculator.ICEAPI.IDS.Max, false, 75, false),
                new GridCache(baa.bgt.ps(), IceCreamCalculator.ICEAPI.IDS.CostKg, false, 50, false)
            };
            return cols;
        }
        /// <summary>
        /// Removes all ingredient grid columns and re-adds the same 45 keys with translated headers
        /// and fixed widths. The order here matches neither GridPrimary nor GridSecondary; for
        /// example, the Custom key is fourth. The User headers come from the User1 to User6 fields
        /// rather than from LTF.
        /// </summary>
        private void RecreateGrid()
        {
            DataGridView dgv = ingredientGrid;
            dgv.Columns.Clear();
            
            AddGridColumn(dgv, baa.bgt.nd(), LTF.Ingredient, 200);
            AddGridColumn(dgv, baa.bgt.HJ(), LTF.Weight + baa.bgt.pw(), 100, false);
            AddGridColumn(dgv, baa.bgt.pL(), LTF.Wpr, 50, false);
            AddGridColumn(dgv, baa.bgt.pT(), baa.bgt.pT(), 50);
            AddGridColumn(dgv, baa.bgt.pm(), LTF.WWater, 70);
            AddGridColumn(dgv, baa.bgt.hi(), LTF.Category, 100);
            AddGridColumn(dgv, baa.bgt.pN(), LTF.ButterFat, 70);
            AddGridColumn(dgv, baa.bgt.pn(), LTF.CocoaFat, 70);
            AddGridColumn(dgv, baa.bgt.JY(), LTF.Fat, 50);
            AddGridColumn(dgv, baa.bgt.Lj(), LTF.TotalFat, 70);
            AddGridColumn(dgv, baa.bgt.hk(), LTF.Protein, 70);
            AddGridColumn(dgv, baa.bgt.Hj(), LTF.Sugar, 70);
            AddGridColumn(dgv, baa.bgt.hl(), LTF.Lactose, 70);
            AddGridColumn(dgv, baa.bgt.pO(), LTF.TotalSugar, 100);
            AddGridColumn(dgv, baa.bgt.hM(), LTF.MSNF, 50);
            AddGridColumn(dgv, baa.bgt.po(), LTF.OtherSolids, 100);
            AddGridColumn(dgv, baa.bgt.pP(), LTF.CocoaSolids, 100);
            AddGridColumn(dgv, baa.bgt.hn(), LTF.Stabilizers, 100);
            AddGridColumn(dgv, baa.bgt.hO(), LTF.Emulsifiers, 100);
            AddGridColumn(dgv, baa.bgt.IA(), LTF.TSNF, 50);
            AddGridColumn(dgv, baa.bgt.pp(), LTF.TotalSolids, 100);
            AddGridColumn(dgv, baa.bgt.hp(), LTF.Salt, 50);
            AddGridColumn(dgv, baa.bgt.hQ(), LTF.Alcohol, 70);
            AddGridColumn(dgv, baa.bgt.hP(), LTF.Water, 70);
            AddGridColumn(dgv, baa.bgt.OC(), LTF.FWater, 70);
            AddGridColumn(dgv, baa.bgt.pQ(), LTF.KCAL, 50);
            AddGridColumn(dgv, baa.bgt.pq(), LTF.KJ, 50);
            AddGridColumn(dgv, baa.bgt.pR(), LTF.HF + baa.bgt.lb(), 50);
            AddGridColumn(dgv, baa.bgt.pr(), LTF.PAC + baa.bgt.lb(), 50);
            AddGridColumn(dgv, baa.bgt.pS(), LTF.POD + baa.bgt.lb(), 50);
            AddGridColumn(dgv, baa.bgt.hq(), LTF.HF, 50);
            AddGridColumn(dgv, baa.bgt.HK(), LTF.PAC, 50);
            AddGridColumn(dgv, baa.bgt.Hk(), LTF.POD, 50);
            AddGridColumn(dgv, baa.bgt.Ia(), LTF.Cost, 50);
            AddGridColumn(dgv, baa.bgt.ps(), LTF.CostKg, 50);
            AddGridColumn(dgv, baa.bgt.pt(), User1, 75);
            AddGridColumn(dgv, baa.bgt.pU(), User2, 75);
            AddGridColumn(dgv, baa.bgt.pu(), User3, 75);
            AddGridColumn(dgv, baa.bgt.pV(), User4, 75);
            AddGridColumn(dgv, baa.bgt.pv(), User5, 75);
            AddGridColumn(dgv, baa.bgt.pW(), User6, 75);
            // The volume header embeds the unit key picked by VolumeIdx, so VolumeIdx must be a
            // valid index into VolumeUnits. With the default of 0, the first unit is used.
            string density = VolumeUnits[VolumeIdx].Key;
            AddGridColumn(dgv, baa.bgt.IP(), LTF.Volume + baa.bgt.lL() + density + baa.bgt.bY(), 75);
            AddGridColumn(dgv, baa.bgt.MB(), LTF.Formula, 75);
            AddGridColumn(dgv, baa.bgt.pl(), LTF.Min + baa.bgt.Hh(), 75, false);
            AddGridColumn(dgv, baa.bgt.pM(), LTF.Max + baa.bgt.Hh(), 75, false);

        }

        /// <summary>
        /// Adds one column with the key as its Name and the text as its header, with automatic
        /// sorting. A positive width is fixed; a width of 0 or less switches to header-based auto
        /// sizing. ReadOnly takes the edit argument unchanged, so the columns added with false
        /// (Weight, Percent, Min and Max) are the editable ones, and all others, including those
        /// using the default true, are read-only.
        /// </summary>
        private void AddGridColumn(DataGridView dgv, string nm, string nce, int width, bool edit = true)
        {
            int idx = dgv.Columns.Add(nm, nce);
            dgv.Columns[idx].SortMode = DataGridViewColumnSortMode.Automatic;
            if (width > 0)
            {
                dgv.Columns[idx].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dgv.Columns[idx].Width = width;
            }
            else
            {
                dgv.Columns[idx].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            }
            dgv.Columns[idx].ReadOnly = edit;
        }
        #endregion
    
    }
}
