/*
 * Sets up the main recipe window at start-up, and loads and saves its layout of data and chart
 * panels. The constructor reads the settings file for the data folder and six user strings. A
 * marker file beside the executable can force the data folder onto the executable's folder. It
 * then translates the form, refills the static VolumeUnits list, adds link buttons from a second
 * INI file and sizes the toolbar buttons, which takes in those link buttons too. Panel layouts
 * round-trip through INI files: SavePanels writes one section per panel, named by its Pos, and
 * LoadPanelsFromFile reads each section back, or falls back to AddDefaultPanels when the file is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IceCreamCalculator
{
	public partial class ICCForm : Form
	{
		// WM_SETREDRAW (11) without user32, which Mono lacks: the control's layout is suspended and then resumed and repainted
		private static int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam)
		{
			// FromHandle gives null for a handle that belongs to no control here, and the
			// null-conditional calls then do nothing.
			Control c = Control.FromHandle(hWnd);
			// A true wParam resumes layout and repaints the control together with its children;
			// false only suspends. Calls must come in pairs for layout to resume, and the result
			// is always 0.
			if (wParam) { c?.ResumeLayout(); c?.Invalidate(true); } else c?.SuspendLayout();
			return 0;
		}

		// Mono's WM_CLOSE validates every box of the window (firing their Validated handlers); Windows only the one being left
		public override bool ValidateChildren() => Validate();
	
		DataGridViewCellStyle DataGridViewCellStyle1;
		DataGridViewCellStyle DataGridViewCellStyle3;
		DataGridViewCellStyle DataGridViewCellStyle4;
		DataGridViewCellStyle DataGridViewCellStyle7;
		DataGridViewCellStyle DataGridViewCellStyle8;
		DataGridViewCellStyle DataGridViewCellStyle9;
		/// <summary>
		/// Starts true, so anything that checks it sees selection changes as cancelled until code
		/// elsewhere clears it.
		/// </summary>
		private bool CancelSelIndexChanged = true;
		private Recipe2 _recipe = new Recipe2();
		private List<string> _qp = new List<string>();
		private List<int> _CompNumberOfDecimals = new List<int>();
		private string _prevFileName = Resources.sDefaultFileName;
		private RecipeInfo2 _RecipeInfo = null;
		private Recipe2 _SelRecipe = null;
		/// <summary>
		/// Holds the panels of the current layout; AddDefaultPanels empties it together with
		/// panelsArea and _dataPanelChilds, so the three stay in step.
		/// </summary>
		private List<Control> panels = new List<Control>();
		private Button FButton;
		private const int MaxRecipes = 11;
		private bool _firstRun = true;
		private bool _LayoutEditorMode;
		bool _ContrlAlt;
		private bool _AddingPanels;
		private bool _RecAddEditCompPending;
		private double _StoreRecAmount;
		private double _storedValue2;
		private double _storedValue3;
		private double _storedValue4;
		private TabPage _storedTabPage1;
		private TabPage _storedTabPage2;
		List<Control> _leftPanel;
		public static System.Drawing.Image CurChartBitmap;
		DataPanel _drag = null;
		ChartPanel _chdrag = null;
		Point _start_point = new Point(0, 0);
		int _start_index = 0;
		bool _AddingData = false;
		bool _isChanging = false;
		/// <summary>
		/// Cleared whenever the default layout replaces the panels, so no entry outlives the panels
		/// it was filled for.
		/// </summary>
		private Dictionary<Control, Control> _dataPanelChilds = new Dictionary<Control, Control>();

		string _clipText = Resources.sEmpty;
		string _clipU1 = Resources.sEmpty;
		string _clipU2 = Resources.sEmpty;
		double _CurPrice = -1;

		private IContainer components;
		private Label evaporationPercentLabel;
		private NumericUpDown evaporationBox;
		private Label evaporationLabel;
		private DataGridView ingredientGrid;
		private TextBox finalWeightBox;
		private Label finalWeightUnitLabel;
		private Label finalWeightLabel;
		private Button openFileButton;
		private Button ingredientDatabaseButton;
		private Button helpButton;
		private Button deleteIngredientButton;
		private Button addIngredientButton;
		private Button moveUpButton;
		private Button moveDownButton;
		private Button saveButton;
		private Button replaceIngredientButton;
		private ToolTip toolTip;
		private Button recentButton;
		private Button settingsButton;
		private Button editIngredientButton;
		private Button addInsButton;
		private Button quickPrintButton;
		private DataGridViewTextBoxColumn edi;
		private DataGridViewTextBoxColumn edj;
		private DataGridViewTextBoxColumn edk;
		private DataGridViewTextBoxColumn edl;
		private DataGridViewTextBoxColumn edm;
		private DataGridViewTextBoxColumn edn;
		private DataGridViewTextBoxColumn edo;
		private DataGridViewTextBoxColumn edp;
		private DataGridViewTextBoxColumn edq;
		private DataGridViewTextBoxColumn edr;
		private DataGridViewTextBoxColumn eds;
		private DataGridViewTextBoxColumn edt;
		private DataGridViewTextBoxColumn edu;
		private DataGridViewTextBoxColumn edv;
		private DataGridViewTextBoxColumn edw;
		private DataGridViewTextBoxColumn edx;
		private DataGridViewTextBoxColumn edy;
		private Button closeTabButton;
		private PrintPreviewDialog recipePrintPreviewDialog;
		private DraggableTabControl recipeTabs;
		private TabPage firstRecipeTab;
		private TabPage newTabTab;
		private ImageList tabImageList;
		private Button saveAsButton;
		private Button productionButton;
		private Panel toolbarPanel;
		private Button clearIngredientsButton;
		private Panel recipeToolbar;
		private A.ScrollPanel scrollPanel;
		private DataGridView dataStringsGrid;
		private Button toolsButton;
		private Button overrunButton;
		private Panel chartsPanel;
		private Panel panelsArea;
		private Panel leftPanel;
		private Panel infoPanel;
		private Panel chartSidePanel;
		private Button recalculateButton;
		private Button gridColumnsButton;
		private CheckBox compareCheckBox;
		private Button lockButton;
		private Button redoButton;
		private Button undoButton;
		private PrintDialog recipePrintDialog;
		private Button productionListButton;
		private Button sortButton;
		private Button ratingButton;
		private Panel panelToolsPanel;
		private Button addPanelButton;
		private Button savePanelsButton;
		private Button activeButton;
		private Button convertButton;
		private Button labelButton;
		private Button mergeDuplicatesButton;
		private Panel toolbarSeparator2;
		private Panel toolbarSeparator1;
		private Button recipeDatabaseButton;
		private Button copyIngredientsButton;
		private Button nutrientBalanceButton;
		private Button iceCreamVolumeButton;
		private Button modifyWeightButton;
		private Button wizardButton;
		private Button panelLayoutsButton;
		private Panel toolbarSeparator3;
		private Button panelMenuButton;
		private Button savePanelsAsButton;
		private Panel gridSizer;
		private Button produceButton;
		private Timer efy;
		private Button recipeTextButton;
		private Panel ingredientBar;
		private TextBox ingredientWeightBox;
		private TrackBar ingredientWeightTrackBar;
		private Label ingredientNameLabel;
		private Button ingredientOptionsButton;
		private Button freezingCurveButton;
		private Button nutrientsButton;
		private TextBox totalWeightBox;
		private Label totalWeightUnitLabel;
		private Label totalWeightLabel;
		private Button stabilizerRatioButton;
		private Label chartLabel;
		private ComboBoxListEx chartComboBox;
		private Panel recipeToolbarSeparator1;
		private Panel recipeToolbarSeparator2;
		private Button balanceButton;
		private Button milkCreamButton;
		private Button compareMenuButton;
		private Button selectDataButton;
		private Button editChartButton;
		private Button deleteChartButton;
		private Button saveChartAsButton;
		private Button onlineChartsButton;
		private Button rescaleMenuButton;
		private Button chartInfoButton;
		private Button autoSizeTableButton;
		private Label scoopabilityLabel;
		private Panel firmnessPanel;
		private Button newRecipeButton;
		private DataGridViewTextBoxColumn ehd;
		private DataGridViewTextBoxColumn ehe;
		private Button chartNutrientBalanceButton;
		private RangeControl amountRangeControl;
		private TrackBar overrunTrackBar;
		private Label overrunLabel;
		private Label amountRangeLabel;
		private Label panelLayoutNameLabel;
		private Button resetAmountRangeButton;
		private WindowsFormsApp7.ChartControl barChart;
		private Button saveChartAsButton2;
		private Button ingredientModifyWeightButton;
		private Label ingredientWeightUnitLabel;
		private SplitContainer panelsSplitContainer;
		private Button notesViewRecipeButton;
		private Panel notesSpacerPanel;
		private RichTextBox notesBox;
		private Button inventoryButton;
		private Button pacDownButton;
		private Button pacUpButton;
		private Button podDownButton;
		private Button podUpButton;
		private Label pacLabel;
		private Label podLabel;
		private Button designChartButton;
		private System.Windows.Forms.DataVisualization.Charting.Chart freezingCurveChart;
		private Button printDesignButton;

		public ICCForm()
		{
			InitializeComponent();
			// This first read only fetches the data-folder settings; the user strings come from a
			// second read of the same file further down.
			using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
			{
				DataFolder = ini.ReadString(Resources.sGeneralSection, Resources.sDataFolder, ICEAPI.DefaultDataFolder());
				DataSameAsExe = ini.ReadBool(Resources.sGeneralSection, Resources.sDataFolderIsExe, false);
			}

			// The marker file is checked only when the INI value is false. It can turn the setting
			// on but never off, and nothing here writes the result back to the INI file.
			if (!DataSameAsExe)
			{
				if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "DataFolderIsExeFolder.txt")))
					DataSameAsExe = true;
			}

			// All three handlers below have empty bodies, so these subscriptions currently have no
			// effect.
			notesBox.GotFocus += new EventHandler(PanelChartHeader_GotFocus);		
			dataStringsGrid.GotFocus += new EventHandler(dGComponents_GotFocus);
			panelsSplitContainer.GotFocus += new EventHandler(PanelRecipe_GotFocus);
			
			Translator.detectLanguageAndTranslate();
			Translator.TranslateControl(this);
			// The three dots are appended after translation, so TranslateControl sees the button
			// text without them.
			toolsButton.Text = toolsButton.Text + Resources.s3Dots;
			MainForm = this;
			// InitDoubleSettings(); exists nowhere, and nothing says what it sets
			AppPaths.GetAppDataDir();
			AppPaths.GetAppDataDir(Resources.sDataFolderName);
			AppPaths.GetAppDataDir(Resources.sJournalFolderName);
			AppPaths.GetAppDataDir(Resources.sNoCopyFolderName);
			AppPaths.GetAppDataDir(Resources.sFormulasFolderName);
			AppPaths.GetAppDataDir(Resources.sCanMixesFolderName);
			AppPaths.GetAppDataDir(Resources.sUnmixedFolderName);
			AppPaths.GetAppDataDir(Resources.sPastMixesFolderName);
			AppPaths.GetAppDataDir(Resources.sOptionsFolderName);
			AppPaths.GetAppDataDir(Resources.sPanelsFolderName);
			AppPaths.GetAppDataDir(Resources.sChartsFolderName);
			AppPaths.GetAppDataDir(Resources.sEndOfDay);
			AppPaths.GetAppDataDir(Resources.sImportOptions);
			AppPaths.GetAppDataDir(Resources.sAppDataSubFolder13);
			AppPaths.GetAppDataDir(Resources.sAppDataSubFolder14);
			AppPaths.GetAppDataDir(Resources.sAppDataSubFolder15);
			AppPaths.GetAppDataDir(Resources.sAppDataSubFolder16);
			AppPaths.GetAppDataDir(Resources.sAppDataSubFolder17);
			AppPaths.GetAppDataDir(Resources.sAppDataSubFolder18);
			AppPaths.GetAppDataDir(Resources.sAppDataSubFolder19);
			AppPaths.GetAppDataDir(Resources.sAppDataSubFolder20);
			using (IniFile ini = new IniFile(ICEAPI.SettingsFileName()))
			{
				// Each of the six user strings is read with its own default from the General
				// section.
				User1 = ini.ReadString(Resources.sGeneralSection, Resources.sUser1, Resources.sUser1Default);
				User2 = ini.ReadString(Resources.sGeneralSection, Resources.sUser2, Resources.sUser2Default);
				User3 = ini.ReadString(Resources.sGeneralSection, Resources.sUser3, Resources.sUser3Default);
				User4 = ini.ReadString(Resources.sGeneralSection, Resources.sUser4, Resources.sUser4Default);
				User5 = ini.ReadString(Resources.sGeneralSection, Resources.sUser5, Resources.sUser5Default);
				User6 = ini.ReadString(Resources.sGeneralSection, Resources.sUser6, Resources.sUser6Default);
				// A stored value equal to Resources.sEmpty is swapped for the same default that
				// ReadString was given, so an empty entry behaves like a missing one.
				if (User1 == Resources.sEmpty)
					User1 = Resources.sUser1Default;
				if (User2 == Resources.sEmpty)
					User2 = Resources.sUser2Default;
				if (User3 == Resources.sEmpty)
					User3 = Resources.sUser3Default;
				if (User4 == Resources.sEmpty)
					User4 = Resources.sUser4Default;
				if (User5 == Resources.sEmpty)
					User5 = Resources.sUser5Default;
				if (User6 == Resources.sEmpty)
					User6 = Resources.sUser6Default;
			}

			VolumeUnits.Clear(); // a static list: a second window would add the units again
			// Each entry pairs a unit name with a factor, and grams has factor 1. The list keeps
			// insertion order, and the sOunce name occurs twice with different factors, so a name
			// alone does not identify a single entry.
			VolumeUnits.Add(new KeyValuePair<string, double>(Resources.sGrams, 1));		
			VolumeUnits.Add(new KeyValuePair<string, double>(Resources.sKilograms, 1000));		
			VolumeUnits.Add(new KeyValuePair<string, double>(Resources.sQuart, 4.22675284));
			VolumeUnits.Add(new KeyValuePair<string, double>(Resources.sOunce, 33.8140227));
			VolumeUnits.Add(new KeyValuePair<string, double>(Resources.sOunce, 35.1950652));
			VolumeUnits.Add(new KeyValuePair<string, double>(Resources.sLiters, 2.11337642));
			VolumeUnits.Add(new KeyValuePair<string, double>(Resources.sPounds, 1.05668821));
			VolumeUnits.Add(new KeyValuePair<string, double>(Resources.sGallon, 0.264172052));

			// Link buttons must be added before SetButtonsSize runs, because it walks
			// toolbarPanel.Controls and so sizes them along with the designer buttons.
			AddLinkButtons();
			SetButtonsSize();
			// SetEvents(); exists nowhere

			
			var prop = ingredientGrid.GetType().GetProperty("DoubleBuffered",
		BindingFlags.Instance | BindingFlags.NonPublic);
			// DoubleBuffered is protected, so it is set through reflection; if GetProperty found
			// nothing, prop would be null and this line would throw.
			prop.SetValue(ingredientGrid, true, null);

			// The PropertyInfo fetched from the grid's type is reused on five more controls, each
			// of which derives from Control.
			prop.SetValue(dataStringsGrid, true, null);
			prop.SetValue(recipeToolbar, true, null);
			prop.SetValue(recipeTabs, true, null);
			prop.SetValue(ingredientWeightTrackBar, true, null);
			prop.SetValue(panelsSplitContainer, true, null);
			
			

			// The six styles are built here once and held in fields for later use on the grids;
			// the colors and fonts are fixed values.
			DataGridViewCellStyle1 = new DataGridViewCellStyle();
			this.DataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.DataGridViewCellStyle1.Font = new Font(Resources.sSysDefaultSanSerifFont, 9F, System.Drawing.FontStyle.Bold);
			DataGridViewCellStyle7 = new DataGridViewCellStyle();
			this.DataGridViewCellStyle7.Font = new Font(Resources.sSysDefaultSanSerifFont, 8.25F, System.Drawing.FontStyle.Regular);
			this.DataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.DataGridViewCellStyle7.ForeColor = System.Drawing.Color.Black;
			this.DataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.White;
			// Style 8 keeps red text even when a cell is selected, while styles 7 and 9 switch to
			// white on selection.
			DataGridViewCellStyle8 = new DataGridViewCellStyle();
			this.DataGridViewCellStyle8.Font = new Font(Resources.sSysDefaultSanSerifFont, 8.25F, System.Drawing.FontStyle.Bold);
			this.DataGridViewCellStyle8.ForeColor = System.Drawing.Color.Red;
            this.DataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.DataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Red;
			DataGridViewCellStyle9 = new DataGridViewCellStyle();
			this.DataGridViewCellStyle9.Font = new Font(Resources.sSysDefaultSanSerifFont, 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
			this.DataGridViewCellStyle9.ForeColor = System.Drawing.Color.Black;
            this.DataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
            this.DataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.White;
			DataGridViewCellStyle3 = new DataGridViewCellStyle();
			this.DataGridViewCellStyle3.Font = new Font(Resources.sSysDefaultSanSerifFont, 8.25F, System.Drawing.FontStyle.Bold);
			this.DataGridViewCellStyle3.ForeColor = System.Drawing.Color.Indigo;
			DataGridViewCellStyle4 = new DataGridViewCellStyle();
			this.DataGridViewCellStyle4.Font = new Font(Resources.sSysDefaultSanSerifFont, 8.25F, System.Drawing.FontStyle.Italic);
			this.DataGridViewCellStyle4.ForeColor = System.Drawing.Color.Red;
		}

		private void PanelRecipe_GotFocus(object sender, EventArgs e)
		{
		}

		private void dGComponents_GotFocus(object sender, EventArgs e)
		{
		}

		private void PanelChartHeader_GotFocus(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// In each INI section, the value under sText becomes the button's Tag, the path later
		/// passed to ProcessStart, and the value under sProperty becomes its caption. A section
		/// missing either value gets no button.
		/// </summary>
		private void AddLinkButtons()
		{
			using (IniFile ini = new IniFile(ICEAPI.LinkButtonsFileName()))
			{
				foreach (string sSection in ini.Sections)
				{
					string AFileName = ini.ReadString(sSection, Resources.sText, Resources.sEmpty);
					string AText = ini.ReadString(sSection, Resources.sProperty, Resources.sEmpty);
					if ((AFileName != Resources.sEmpty)
						&& (AText != Resources.sEmpty))
						AddLinkButton(AFileName, AText);
				}
			}
		}


		/// <summary>
		/// Link buttons are created at run time, so they are not translated like the designer
		/// controls; their caption is exactly the stored text.
		/// </summary>
		private void AddLinkButton(string AFileName, string AText)
		{
			Button button = new Button();
			button.Text = AText;
			button.ForeColor = System.Drawing.SystemColors.Highlight;
			button.Tag =AFileName;
			button.FlatStyle = FlatStyle.Flat;
			button.FlatAppearance.BorderSize = 0;		
			button.Click += new System.EventHandler(this.LinkButtonClick);
			button.MouseDown += new MouseEventHandler(button1_MouseDown);
			// With DockStyle.Right, the control furthest back in z-order is docked first.
			button.Dock = DockStyle.Right;
			
			toolbarPanel.Controls.Add(button);
			// Sending activeButton to the back after each addition keeps it docked at the right
			// edge, with each new link button lined up to its left.
			activeButton.SendToBack();
		}

		/// <summary>
		/// A new context menu is built on each right click. FButton records which link button was
		/// clicked so that OneMenuItem_Click knows what to remove.
		/// </summary>
		void button1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				Button button = sender as Button;
				ContextMenuStrip menu = new ContextMenuStrip();
				menu.ShowCheckMargin = false;
				menu.ShowImageMargin = false;
				FButton = button;
				menu.Items.Add(new ToolStripMenuItem(LTF.Delete, null, OneMenuItem_Click));
				
				menu.Show(button, e.Location, ToolStripDropDownDirection.Default);
			}
		}

		/// <summary>
		/// Removal only takes the button off toolbarPanel; nothing here edits the link-buttons
		/// file, and FButton keeps pointing at the removed button.
		/// </summary>
		void OneMenuItem_Click(object sender, EventArgs e)
		{
			if (FButton!=null)
			toolbarPanel.Controls.Remove(FButton);
		}

		void LinkButtonClick(object sender, EventArgs e)
		{
			Button button = sender as Button;
			// The Tag is cast with as, so a non-string Tag reaches ProcessStart as null; a null
			// Tag is skipped.
			if (button!=null && button.Tag != null)
				ICEAPI.ProcessStart(button.Tag as String, Resources.sEmpty);
		}


		/// <summary>
		/// Width is the measured text plus 12 pixels, with a floor of 49. For example, a caption 30
		/// pixels wide gets 49, and one 60 pixels wide gets 72.
		/// </summary>
		private void SetButtonsSize()
		{
			foreach (Control ctrl in toolbarPanel.Controls)
			{
				if (ctrl is Button)
				{
					Button button = ctrl as Button;
					Size r = TextRenderer.MeasureText(button.Text, button.Font);
					button.Width = Math.Max(49, r.Width+12);
				}
			}

			// On the recipe toolbar, only left-docked buttons are resized, and ratingButton is
			// left at its designer width.
			foreach (Control ctrl in recipeToolbar.Controls)
			{
				if (ctrl is Button && ctrl!=ratingButton)
				{
					Button button = ctrl as Button;
					if (button.Dock == DockStyle.Left)
					{
						Size r = TextRenderer.MeasureText(button.Text, button.Font);
						button.Width = Math.Max(49, r.Width+12);
					}
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Keys are compared for an exact match, so Ctrl+Shift+S and similar combinations fall
			// through. Each handler receives null sender and args.
			if (keyData == (Keys.Control | Keys.S))
				SaveClick(null, null);
			else if (keyData == (Keys.Control | Keys.Z))
				UndoButton_Click(null, null);
			else if (keyData == (Keys.Control | Keys.Y))
				RedoButton_Click(null, null);
			else if (keyData == (Keys.Control | Keys.N))
				NewButtonClick(null, null);
			else if (keyData == (Keys.Control | Keys.O))
				FormOpenFileClick(null, null);
			else if (keyData == (Keys.Control | Keys.P))
				toolStripButtonBrowserD_Click(null, null);
			else if (keyData == (Keys.Control | Keys.W))
				this.CloseTab(recipeTabs.SelectedTab);
			else if (keyData == (Keys.Control | Keys.A))
				WizardButton_Click(null, null);
			// The base method runs even after a shortcut was handled, so the key still continues
			// through normal processing.
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// A missing file yields the four default panels instead of an empty layout.
		/// </summary>
		private void LoadPanelsFromFile(string SavedFile)
		{
			if (!File.Exists(SavedFile))
			{
				AddDefaultPanels();
				return;
			}

			using (IniFile ini = new IniFile(SavedFile))
			{
				foreach (string Section in ini.Sections)
				{
					// Data-panel sections never write the chart flag, so its false default sends
					// them to the DataPanel branch.
					if (ini.ReadBool(Section, Resources.sIsChartPanel, false))
					{
						ChartPanel cPanel = new ChartPanel();
						// Missing keys give Pos 1, Left and Top -1, and PanelSize 0.
						cPanel.Pos = ini.ReadInt(Section, Resources.sPosition, 1);
						cPanel.Left = ini.ReadInt(Section, Resources.sLeftProperty, -1);
						cPanel.Top = ini.ReadInt(Section, Resources.sTopProperty, -1);
						cPanel.PanelSize = ini.ReadInt(Section, Resources.sPanelSize, 0);
						// Chart entries are stored as numbered keys. For example, DataCount 2
						// reads Caption0/DataName0 and Caption1/DataName1, and a missing count
						// gives a chart panel with no data.
						int ChartDataCount = ini.ReadInt(Section, Resources.sDataCount, 0);
						List<ChartPanelData> Data = new List<ChartPanelData>();
						for (int i = 0; i < ChartDataCount; i++)
						{
							Data.Add(new ChartPanelData(ini.ReadString(Section, Resources.sCaption + i.ToString(), Resources.sEmpty),
								ini.ReadString(Section, Resources.sDataName + i.ToString(), Resources.sEmpty), Resources.sEmpty, 0));
						}
						cPanel.SetData(Data);
						AddPanel(cPanel);
					}
					else
					{
						DataPanel data = new DataPanel();
						data.DataName = ini.ReadString(Section, Resources.sDataName, Resources.sEmpty);
						data.Caption = ini.ReadString(Section, Resources.sCaption, Resources.sEmpty);
						data.Pos = ini.ReadInt(Section, Resources.sPosition, 1);
						data.EnableMin = ini.ReadBool(Section, Resources.sEnableMin, false);
						data.EnableMax = ini.ReadBool(Section, Resources.sEnableMax, false);
						// Missing limits give 0 and 100, with both limits disabled unless the file
						// says otherwise.
						data.MinValue = ini.ReadFloat(Section, Resources.sMinValue, 0);
						data.MaxValue = ini.ReadFloat(Section, Resources.sMaxValue, 100);
						data.UseFormula = ini.ReadBool(Section, Resources.sUseFormula, false);
						data.Formula = ini.ReadString(Section, Resources.sFormula, Resources.sEmpty);
						data.Left = ini.ReadInt(Section, Resources.sLeftProperty, -1);
						data.Top = ini.ReadInt(Section, Resources.sTopProperty, -1);
						AddPanel(data);
					}

				}
			}

		}

		/// <summary>
		/// Clears the current layout and its bookkeeping first, so the four panels replace rather
		/// than join what was shown.
		/// </summary>
		private void AddDefaultPanels()
		{
			PanelName = Resources.sEmpty;
			panelsArea.Controls.Clear();
			panels.Clear();
			_dataPanelChilds.Clear();
			// Positions are 0, 1, 3 and 2 for serving temperature, gelato temperature, POD and
			// yield, while the add order below is 0, 1, 3, 2.
			DataPanel data1 = new DataPanel(Resources.sServingTempName, LTF.ServingTemp, 0);
			DataPanel data4 = new DataPanel(Resources.sServingTempGelatoName, LTF.ServingTempGelato, 1);		
			
			
			DataPanel pod = new DataPanel(Resources.sPODName, LTF.POD, 3);
			DataPanel data2 = new DataPanel(Resources.sYieldName, LTF.Makes, 2);
			// Only the two serving-temperature panels are flagged IsTemp.
			data1.IsTemp = true;
			data4.IsTemp = true;

			AddPanel(data1);
			AddPanel(data4);
			AddPanel(pod);
			AddPanel(data2);
		}

		/// <summary>
		/// The parameter shadows the panels field, so callers decide which list is written.
		/// </summary>
		public void SavePanels(List<Control> panels)
		{
			string filename = ICEAPI.PanelsFileName(PanelName);
			// A layout with no file yet goes through SavePanelsAs instead, and nothing is written
			// here.
			if (!File.Exists(filename))
			{
				SavePanelsAs();
				return;
			}
			Form wd = ICEAPI.ShowInfoMessage(LTF.Saving + Resources.s3Dots, false);
			SavePanels(filename, panels);
			// The info form stays up at least 300 ms, then is disposed on the UI thread.
			System.Threading.Thread.Sleep(300);
			wd.Dispose();			
		}


		/// <summary>
		/// Each panel's section name is its Pos as text. Panels sharing a Pos therefore write into
		/// one section, with later writes replacing earlier values for the same key.
		/// </summary>
		public static void SavePanels(string fname, List<Control> panels)
		{
			using (IniFile ini = new IniFile(fname))
			{
				// Clear is called before any panel is written, so the file's content starts from
				// this list alone.
				ini.Clear();

				foreach (Control panel in panels)
				{
					if (panel is DataPanel)
					{
						DataPanel dpanel = panel as DataPanel;
						// These keys mirror the ones LoadPanelsFromFile reads, so a saved
						// DataPanel loads back with the same fields.
						ini.Write(dpanel.Pos.ToString(), Resources.sDataName, dpanel.DataName);
						ini.Write(dpanel.Pos.ToString(), Resources.sCaption, dpanel.Caption);
						ini.Write(dpanel.Pos.ToString(), Resources.sPosition, dpanel.Pos);
						ini.Write(dpanel.Pos.ToString(), Resources.sEnableMin, dpanel.EnableMin);
						ini.Write(dpanel.Pos.ToString(), Resources.sEnableMax, dpanel.EnableMax);
						ini.Write(dpanel.Pos.ToString(), Resources.sMinValue, dpanel.MinValue);
						ini.Write(dpanel.Pos.ToString(), Resources.sMaxValue, dpanel.MaxValue);
						ini.Write(dpanel.Pos.ToString(), Resources.sUseFormula, dpanel.UseFormula);
						ini.Write(dpanel.Pos.ToString(), Resources.sFormula, dpanel.Formula);
						ini.Write(dpanel.Pos.ToString(), Resources.sLeftProperty, dpanel.Left);
						ini.Write(dpanel.Pos.ToString(), Resources.sTopProperty, dpanel.Top);
					}
					else if (panel is ChartPanel)
					{
						ChartPanel cpanel = panel as ChartPanel;
						// Only chart sections carry this flag; LoadPanelsFromFile uses it to
						// choose the panel type.
						ini.Write(cpanel.Pos.ToString(), Resources.sIsChartPanel, true);
						ini.Write(cpanel.Pos.ToString(), Resources.sPosition, cpanel.Pos);
						ini.Write(cpanel.Pos.ToString(), Resources.sPanelSize, cpanel.PanelSize);
						ini.Write(cpanel.Pos.ToString(), Resources.sLeftProperty, cpanel.Left);
						ini.Write(cpanel.Pos.ToString(), Resources.sTopProperty, cpanel.Top);
						// The count is written before the numbered keys, so the loader knows how
						// many DataName and Caption pairs to read.
						ini.Write(cpanel.Pos.ToString(), Resources.sDataCount, cpanel.data.Count);
						for (int i = 0; i < cpanel.data.Count; i++)
						{
							ini.Write(cpanel.Pos.ToString(), Resources.sDataName + i.ToString(), cpanel.data[i].DataName);
							ini.Write(cpanel.Pos.ToString(), Resources.sCaption + i.ToString(), cpanel.data[i].Caption);
						}
					}
				}
			}
		}


	}
}
