/*
 * Builds the control tree of ICCForm in the single method V. It creates the controls first, then
 * suspends layout on the containers and configures each control from the form's resource file plus
 * a few explicit properties. After that it subscribes event handlers, nests the controls into
 * their parents, and finally resumes layout. Resource keys, control names and tooltip lookup keys
 * all come from calls on baa.bgt, and the tooltip texts are resource strings fetched through those
 * keys. Six controls sit directly on the form and most others are nested inside them. No values
 * are computed here; the behavior lives in the handler members that V subscribes, and none of them
 * can fire before V has run.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace IceCreamCalculator;

public partial class ICCForm : Form
{
    /// <summary>
    /// Runs in a fixed order that the steps below rely on: instantiate every field, suspend layout
    /// and begin initialization, configure each control block by block, attach the children to
    /// their parents, then end initialization and resume layout. Inside each block, properties and
    /// resources are applied before handlers are attached. As a result, values assigned here, such
    /// as the range control's Value or a radio button's Checked, never raise the handlers that are
    /// wired to them. Calling V twice would replace every field with new instances.
    /// </summary>
    void V()
    {
        // Acts as the components container for non-visual parts. The ToolTip eza and the Timer fab
        // are constructed with it, which adds them to the container so that disposing eul also
        // disposes them.
        this.eul = new System.ComponentModel.Container();
        // Reads the form's resources by its type. Each later ApplyResources(obj, key) call copies
        // every stored property whose resource name starts with that key onto the object, such as
        // its location, size, text or image. Any property set explicitly after that call overrides
        // the resource value.
        System.ComponentModel.ComponentResourceManager
        resources = new System.ComponentModel.ComponentResourceManager(
            typeof(ICCForm));
        // Local cell styles, filled in further down and then handed to the grids. Styles 1 to 4 go
        // to recipeIngredientGrid (alternating rows, column headers and the two green-backed
        // columns). Styles 5 to 7 go to the second grid exf.
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        // One chart area and six series for the Chart ewi. They are linked later by name rather
        // than by reference, so the area's Name and each series' ChartArea must receive the same
        // string.
        System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
        System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
        // Every field is created before any block below runs, because the parent blocks call
        // Controls.Add on children that are configured further on. Moving a constructor below its
        // first use would raise a NullReferenceException.
        eum = new System.Windows.Forms.Panel();
        fah = new System.Windows.Forms.Button();
        fae = new System.Windows.Forms.Button();
        ezm = new System.Windows.Forms.Button();
        ezl = new System.Windows.Forms.Button();
        ezi = new System.Windows.Forms.Button();
        ezj = new System.Windows.Forms.Button();
        ezk = new System.Windows.Forms.Button();
        ezh = new System.Windows.Forms.Button();
        ezg = new System.Windows.Forms.Button();
        ezf = new System.Windows.Forms.Panel();
        eze = new System.Windows.Forms.Button();
        ezc = new System.Windows.Forms.Button();
        ezd = new System.Windows.Forms.Button();
        eyt = new System.Windows.Forms.Panel();
        eyu = new System.Windows.Forms.Panel();
        eys = new System.Windows.Forms.Button();
        eyr = new System.Windows.Forms.Button();
        eyo = new System.Windows.Forms.Button();
        eyp = new System.Windows.Forms.Button();
        eyq = new System.Windows.Forms.Button();
        euo = new System.Windows.Forms.Button();
        eup = new System.Windows.Forms.Button();
        euq = new System.Windows.Forms.Button();
        eur = new System.Windows.Forms.Button();
        eus = new System.Windows.Forms.Button();
        eut = new System.Windows.Forms.Button();
        eun = new System.Windows.Forms.Button();
        euv = new System.Windows.Forms.Panel();
        ezo = new System.Windows.Forms.Panel();
        eyl = new System.Windows.Forms.Button();
        eyk = new System.Windows.Forms.Button();
        eyj = new System.Windows.Forms.Button();
        euw = new System.Windows.Forms.Label();
        eux = new System.Windows.Forms.Button();
        euy = new System.Windows.Forms.Label();
        // A custom RangeControl whose code is not part of V. It is configured below with its own
        // Min, Max, selected bounds and Value, and it raises a RangeChanged event.
        euz = new RangeControl();
        eva = new System.Windows.Forms.Button();
        evb = new System.Windows.Forms.TrackBar();
        evc = new System.Windows.Forms.TextBox();
        evd = new System.Windows.Forms.Label();
        eve = new System.Windows.Forms.DataGridView();
        evf = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evg = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evh = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evi = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evj = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evk = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evl = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evm = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evn = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evo = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evp = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evq = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evr = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evs = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evt = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evu = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evv = new System.Windows.Forms.DataGridViewTextBoxColumn();
        evw = new System.Windows.Forms.Panel();
        // Passing eul registers the tooltip in the form's components container. Every later
        // SetToolTip call goes through this one instance, so its Popup handler sees every tooltip
        // on the form before it is shown.
        eza = new System.Windows.Forms.ToolTip(this.eul);
        ezr = new System.Windows.Forms.Button();
        ewc = new System.Windows.Forms.Button();
        ezt = new System.Windows.Forms.Button();
        ewe = new System.Windows.Forms.Button();
        eyx = new System.Windows.Forms.Button();
        eyy = new System.Windows.Forms.Button();
        ezn = new System.Windows.Forms.Button();
        ewg = new System.Windows.Forms.Button();
        // eyz and exb use the custom ComboBoxListEx type, while ezv further down is a plain
        // ComboBox. All three are set to DropDownList below.
        eyz = new ComboBoxListEx();
        ewk = new System.Windows.Forms.Button();
        ewl = new System.Windows.Forms.Button();
        ewm = new System.Windows.Forms.Button();
        ewo = new System.Windows.Forms.Button();
        ewp = new System.Windows.Forms.Button();
        ewq = new System.Windows.Forms.Button();
        ewr = new System.Windows.Forms.Button();
        ews = new System.Windows.Forms.Button();
        ewt = new System.Windows.Forms.Button();
        ewu = new System.Windows.Forms.Button();
        ewv = new System.Windows.Forms.Button();
        eww = new System.Windows.Forms.Button();
        ewx = new System.Windows.Forms.Button();
        ewy = new System.Windows.Forms.Button();
        ewz = new System.Windows.Forms.Button();
        exb = new ComboBoxListEx();
        exc = new System.Windows.Forms.Button();
        exd = new System.Windows.Forms.CheckBox();
        ewi = new System.Windows.Forms.DataVisualization.Charting.Chart();
        fad = new System.Windows.Forms.Button();
        ezu = new System.Windows.Forms.Button();
        eyw = new System.Windows.Forms.Button();
        eyv = new System.Windows.Forms.Button();
        eyn = new System.Windows.Forms.Button();
        eyg = new System.Windows.Forms.Button();
        eyh = new System.Windows.Forms.Button();
        eym = new System.Windows.Forms.Button();
        eyi = new System.Windows.Forms.Button();
        eyf = new System.Windows.Forms.Button();
        eyd = new System.Windows.Forms.Button();
        eye = new System.Windows.Forms.Button();
        exk = new System.Windows.Forms.TrackBar();
        exm = new System.Windows.Forms.Panel();
        exn = new System.Windows.Forms.Button();
        exo = new System.Windows.Forms.Button();
        exp = new System.Windows.Forms.TextBox();
        exs = new System.Windows.Forms.Button();
        exu = new System.Windows.Forms.TextBox();
        exx = new System.Windows.Forms.Button();
        exz = new System.Windows.Forms.Button();
        eya = new System.Windows.Forms.NumericUpDown();
        eyb = new System.Windows.Forms.Button();
        faf = new System.Windows.Forms.Button();
        ewn = new System.Windows.Forms.Label();
        fai = new System.Windows.Forms.Button();
        ezb = new System.Windows.Forms.PrintDialog();
        // Created inside eul like the tooltip. V sets only its Interval and Tick handler and never
        // enables it, so the timer stays stopped until Start is called or Enabled is set to true.
        fab = new System.Windows.Forms.Timer(this.eul);
        // evx is a custom A.ScrollPanel and becomes the host of the split container, the chart
        // panels and the lower grid panel.
        evx = new A.ScrollPanel();
        evy = new System.Windows.Forms.SplitContainer();
        evz = new System.Windows.Forms.Panel();
        ezq = new System.Windows.Forms.Panel();
        ezp = new System.Windows.Forms.FlowLayoutPanel();
        ewa = new System.Windows.Forms.RichTextBox();
        ewb = new System.Windows.Forms.Panel();
        ezs = new System.Windows.Forms.Panel();
        faa = new System.Windows.Forms.TableLayoutPanel();
        ezz = new System.Windows.Forms.RadioButton();
        ezy = new System.Windows.Forms.RadioButton();
        ewd = new System.Windows.Forms.Panel();
        ewf = new System.Windows.Forms.Panel();
        // A custom ChartControl configured below with Y-axis limits, colors and fonts; it raises
        // BarClicked.
        ewh = new WindowsFormsApp7.ChartControl();
        ewj = new System.Windows.Forms.Panel();
        fag = new System.Windows.Forms.Button();
        exa = new System.Windows.Forms.Label();
        exe = new System.Windows.Forms.Panel();
        exf = new System.Windows.Forms.DataGridView();
        exg = new System.Windows.Forms.DataGridViewTextBoxColumn();
        exh = new System.Windows.Forms.DataGridViewTextBoxColumn();
        exi = new System.Windows.Forms.Panel();
        ezx = new System.Windows.Forms.Label();
        ezv = new System.Windows.Forms.ComboBox();
        ezw = new System.Windows.Forms.Label();
        exj = new System.Windows.Forms.Label();
        exl = new System.Windows.Forms.Label();
        exq = new System.Windows.Forms.Label();
        exr = new System.Windows.Forms.Label();
        exv = new System.Windows.Forms.Label();
        exw = new System.Windows.Forms.Label();
        exy = new System.Windows.Forms.Label();
        eyc = new System.Windows.Forms.Label();
        // A custom MyTabControl. Its selection, double-click and right-click indexes and its four
        // events are set further down.
        euu = new MyTabControl();
        faj = new System.Windows.Forms.Button();
        // Suspending layout on each container stops them from recalculating child positions while
        // dozens of Controls.Add calls and resource sizes are applied. The matching ResumeLayout
        // calls at the end of V must stay paired with these calls.
        this.eum.SuspendLayout();
        this.euv.SuspendLayout();
        this.ezo.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.weightTrackBar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.recipeIngredientGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ewi)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.exk)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.eya)).BeginInit();
        // BeginInit on the TrackBars, both grids, the Chart, the NumericUpDown and the
        // SplitContainer lets each of them accept interdependent properties, like Maximum and
        // Value or splitter sizes, in any order and validate them only at the EndInit call near
        // the end of V.
        this.evx.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.evy)).BeginInit();
        // The two SplitContainer panels are suspended separately from the container because each
        // panel is a container of its own, holding the children added below.
        this.evy.Panel1.SuspendLayout();
        this.evy.Panel2.SuspendLayout();
        this.evy.SuspendLayout();
        this.ezq.SuspendLayout();
        this.ezs.SuspendLayout();
        this.faa.SuspendLayout();
        this.ewd.SuspendLayout();
        this.ewf.SuspendLayout();
        this.ewj.SuspendLayout();
        this.exe.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.exf)).BeginInit();
        this.exi.SuspendLayout();
        // The form itself is suspended last and resumed last, so no layout pass runs for the form
        // until the whole tree is built.
        this.SuspendLayout();
        // 
        // eum
        // 
        resources.ApplyResources(this.eum, baa.bgt.T());
        // White overrides any back color that the ApplyResources call just above might have
        // supplied, because explicit assignments after ApplyResources always win.
        this.eum.BackColor = System.Drawing.Color.White;
        // eum receives 28 children. Controls.Add appends, so children added earlier sit higher in
        // the z-order, and docked children are laid out from the last added to the first. If the
        // resources give these buttons Dock values, reordering these lines changes where they end
        // up.
        this.eum.Controls.Add(this.fah);
        this.eum.Controls.Add(this.fae);
        this.eum.Controls.Add(this.ezm);
        this.eum.Controls.Add(this.ezl);
        this.eum.Controls.Add(this.ezi);
        this.eum.Controls.Add(this.ezj);
        this.eum.Controls.Add(this.ezk);
        this.eum.Controls.Add(this.ezh);
        this.eum.Controls.Add(this.ezg);
        this.eum.Controls.Add(this.ezf);
        this.eum.Controls.Add(this.eze);
        this.eum.Controls.Add(this.ezc);
        this.eum.Controls.Add(this.ezd);
        this.eum.Controls.Add(this.recipeButtonsPanel);
        this.eum.Controls.Add(this.eyu);
        this.eum.Controls.Add(this.eys);
        this.eum.Controls.Add(this.eyr);
        this.eum.Controls.Add(this.eyo);
        this.eum.Controls.Add(this.eyp);
        this.eum.Controls.Add(this.eyq);
        this.eum.Controls.Add(this.euo);
        this.eum.Controls.Add(this.eup);
        this.eum.Controls.Add(this.euq);
        this.eum.Controls.Add(this.eur);
        this.eum.Controls.Add(this.eus);
        this.eum.Controls.Add(this.eut);
        this.eum.Controls.Add(this.eun);
        this.eum.Controls.Add(this.faj);
        // The Name comes from the same baa.bgt call as the resource key above, so the control's
        // Name matches the prefix of its resource entries.
        this.eum.Name = baa.bgt.T();
        // The panel's own MouseDown fires only for presses on uncovered panel area. A press on one
        // of the 28 child controls goes to that child instead.
        this.eum.MouseDown += new System.Windows.Forms.MouseEventHandler(this.IngredientGrid_MouseDown);
        // 
        // fah
        // 
        this.fah.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.fah, baa.bgt.adD());
        this.fah.Name = baa.bgt.adD();
        // GetString returns the localized tooltip text stored under the key; a key missing from
        // the resources yields null.
        this.eza.SetToolTip(this.fah, resources.GetString(baa.bgt.@add()));
        // fah reacts to MouseDown rather than Click. The handler therefore runs on the press, for
        // any mouse button, and receives MouseEventArgs with the button and position.
        this.fah.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WeightTrackBar_MouseUp);
        // 
        // fae
        // 
        this.fae.BackColor = System.Drawing.Color.White;
        this.fae.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.fae, baa.bgt.NJ());
        this.fae.Name = baa.bgt.NJ();
        // UseVisualStyleBackColor must be false for the white BackColor above to be drawn. With
        // visual styles in use, the themed background would replace it.
        this.fae.UseVisualStyleBackColor = false;
        this.fae.Click += new System.EventHandler(this.ConvertSelectedIngredient_Click);
        // Besides Click, fae runs a handler on every Paint. That happens on each repaint of the
        // button, not once, so the handler runs repeatedly during resizing and redraws.
        this.fae.Paint += new System.Windows.Forms.PaintEventHandler(this.CreateChartAroundRecipe);
        // 
        // ezm
        // 
        this.ezm.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezm, baa.bgt.adE());
        this.ezm.Name = baa.bgt.adE();
        this.eza.SetToolTip(this.ezm, resources.GetString(baa.bgt.ade()));
        this.ezm.Click += new System.EventHandler(this.StabilizerRatioButton_Click);
        // 
        // ezl
        // 
        this.ezl.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezl, baa.bgt.adF());
        this.ezl.Name = baa.bgt.adF();
        this.eza.SetToolTip(this.ezl, resources.GetString(baa.bgt.adf()));
        // Each tool button from here to eut follows the same pattern: flat with no border,
        // resources for look and placement, a tooltip, and one Click handler. Only the handler
        // member differs.
        this.ezl.Click += new System.EventHandler(this.bi);
        // 
        // ezi
        // 
        this.ezi.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezi, baa.bgt.adG());
        this.ezi.Name = baa.bgt.adG();
        this.eza.SetToolTip(this.ezi, resources.GetString(baa.bgt.adg()));
        this.ezi.Click += new System.EventHandler(this.IngredientWeightTrackBar_Validated);
        // 
        // ezj
        // 
        this.ezj.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezj, baa.bgt.adH());
        this.ezj.Name = baa.bgt.adH();
        this.eza.SetToolTip(this.ezj, resources.GetString(baa.bgt.adh()));
        this.ezj.Click += new System.EventHandler(this.bh);
        // 
        // ezk
        // 
        this.ezk.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezk, baa.bgt.Nc());
        this.ezk.Name = baa.bgt.Nc();
        this.eza.SetToolTip(this.ezk, resources.GetString(baa.bgt.adI()));
        this.ezk.Click += new System.EventHandler(this.IngredientWeightBox_Validated);
        // 
        // ezh
        // 
        this.ezh.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezh, baa.bgt.adi());
        this.ezh.Name = baa.bgt.adi();
        this.eza.SetToolTip(this.ezh, resources.GetString(baa.bgt.adJ()));
        this.ezh.Click += new System.EventHandler(this.IngredientWeightTrackBar_ValueChanged);
        // 
        // ezg
        // 
        this.ezg.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezg, baa.bgt.adj());
        this.ezg.Name = baa.bgt.adj();
        this.eza.SetToolTip(this.ezg, resources.GetString(baa.bgt.adK()));
        this.ezg.Click += new System.EventHandler(this.RecipeGrid_SelectionChanged);
        // 
        // ezf
        // 
        this.ezf.BackColor = System.Drawing.Color.DarkGray;
        // ezf, recipeButtonsPanel and eyu get DarkGray backs and no children or handlers in V.
        // Their size and position come only from their resources.
        resources.ApplyResources(this.ezf, baa.bgt.cJ());
        this.ezf.Name = baa.bgt.cJ();
        // 
        // eze
        // 
        resources.ApplyResources(this.eze, baa.bgt.adk());
        // In this block ApplyResources runs before BorderSize, so BorderSize 0 holds even if the
        // resources set it. In the blocks where BorderSize is set first, a resource value for it
        // would win.
        this.eze.FlatAppearance.BorderSize = 0;
        this.eze.Name = baa.bgt.adk();
        this.eza.SetToolTip(this.eze, resources.GetString(baa.bgt.adL()));
        this.eze.Click += new System.EventHandler(this.ba);
        // 
        // ezc
        // 
        this.ezc.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezc, baa.bgt.adl());
        this.ezc.Name = baa.bgt.adl();
        this.eza.SetToolTip(this.ezc, resources.GetString(baa.bgt.adM()));
        this.ezc.Click += new System.EventHandler(this.Bx);
        // 
        // ezd
        // 
        this.ezd.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezd, baa.bgt.adm());
        this.ezd.Name = baa.bgt.adm();
        this.eza.SetToolTip(this.ezd, resources.GetString(baa.bgt.adN()));
        this.ezd.Click += new System.EventHandler(this.BX);
        // 
        // recipeButtonsPanel
        // 
        this.recipeButtonsPanel.BackColor = System.Drawing.Color.DarkGray;
        resources.ApplyResources(this.recipeButtonsPanel, baa.bgt.cf());
        this.recipeButtonsPanel.Name = baa.bgt.cf();
        // 
        // eyu
        // 
        this.eyu.BackColor = System.Drawing.Color.DarkGray;
        resources.ApplyResources(this.eyu, baa.bgt.cI());
        this.eyu.Name = baa.bgt.cI();
        // 
        // eys
        // 
        this.eys.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eys, baa.bgt.rx());
        this.eys.Name = baa.bgt.rx();
        this.eza.SetToolTip(this.eys, resources.GetString(baa.bgt.adn()));
        this.eys.Click += new System.EventHandler(this.LockButton_Click);
        // 
        // eyr
        // 
        this.eyr.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyr, baa.bgt.adO());
        this.eyr.Name = baa.bgt.adO();
        this.eza.SetToolTip(this.eyr, resources.GetString(baa.bgt.ado()));
        this.eyr.Click += new System.EventHandler(this.Bw);
        // 
        // eyo
        // 
        this.eyo.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyo, baa.bgt.adP());
        this.eyo.Name = baa.bgt.adP();
        this.eza.SetToolTip(this.eyo, resources.GetString(baa.bgt.adp()));
        this.eyo.Click += new System.EventHandler(this.BY);
        // 
        // eyp
        // 
        this.eyp.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyp, baa.bgt.adQ());
        this.eyp.Name = baa.bgt.adQ();
        this.eza.SetToolTip(this.eyp, resources.GetString(baa.bgt.adq()));
        this.eyp.Click += new System.EventHandler(this.aP);
        // 
        // eyq
        // 
        this.eyq.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyq, baa.bgt.adR());
        this.eyq.Name = baa.bgt.adR();
        this.eza.SetToolTip(this.eyq, resources.GetString(baa.bgt.adr()));
        this.eyq.Click += new System.EventHandler(this.ProductionListButton_Click);
        // 
        // euo
        // 
        this.euo.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.euo, baa.bgt.adS());
        this.euo.Name = baa.bgt.adS();
        this.eza.SetToolTip(this.euo, resources.GetString(baa.bgt.ads()));
        this.euo.Click += new System.EventHandler(this.BW);
        // 
        // eup
        // 
        this.eup.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eup, baa.bgt.adT());
        this.eup.Name = baa.bgt.adT();
        this.eza.SetToolTip(this.eup, resources.GetString(baa.bgt.adt()));
        this.eup.Click += new System.EventHandler(this.aN);
        // 
        // euq
        // 
        this.euq.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.euq, baa.bgt.rs());
        this.euq.Name = baa.bgt.rs();
        this.eza.SetToolTip(this.euq, resources.GetString(baa.bgt.adU()));
        this.euq.Click += new System.EventHandler(this.UndoButton_Click);
        // 
        // eur
        // 
        this.eur.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eur, baa.bgt.adu());
        this.eur.Name = baa.bgt.adu();
        this.eza.SetToolTip(this.eur, resources.GetString(baa.bgt.adV()));
        this.eur.Click += new System.EventHandler(this.aw);
        // 
        // eus
        // 
        this.eus.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eus, baa.bgt.rl());
        this.eus.Name = baa.bgt.rl();
        this.eza.SetToolTip(this.eus, resources.GetString(baa.bgt.adv()));
        this.eus.Click += new System.EventHandler(this.ao);
        // 
        // eut
        // 
        this.eut.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eut, baa.bgt.sa());
        this.eut.Name = baa.bgt.sa();
        this.eza.SetToolTip(this.eut, resources.GetString(baa.bgt.adW()));
        this.eut.Click += new System.EventHandler(this.BM);
        // 
        // eun
        // 
        this.eun.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eun, baa.bgt.adw());
        this.eun.Name = baa.bgt.adw();
        this.eza.SetToolTip(this.eun, resources.GetString(baa.bgt.adX()));
        // The same handler name DataStringsGrid_MouseDown is also subscribed to exf.CellMouseDown,
        // which uses a different delegate type. The compiler binds each subscription to a member
        // whose parameters fit that delegate.
        this.eun.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DataStringsGrid_MouseDown);
        // 
        // euv
        // 
        this.euv.BackColor = System.Drawing.Color.White;
        // euv receives nine children. These are the ezo button strip plus the labels, range
        // control, track bar and text box that edit a single ingredient's weight.
        this.euv.Controls.Add(this.ezo);
        this.euv.Controls.Add(this.weightUnitLabel);
        this.euv.Controls.Add(this.modifyIngredientWeightButton);
        this.euv.Controls.Add(this.rangeLabel);
        this.euv.Controls.Add(this.amountRange);
        this.euv.Controls.Add(this.ingredientMoreButton);
        this.euv.Controls.Add(this.weightTrackBar);
        this.euv.Controls.Add(this.ingredientWeightTextBox);
        this.euv.Controls.Add(this.ingredientLabel);
        // ApplyResources for euv runs after its children are added. Its size from the resources is
        // therefore applied while layout is still suspended, before any anchored child is
        // positioned against it.
        resources.ApplyResources(this.euv, baa.bgt.cH());
        this.euv.Name = baa.bgt.cH();
        // 
        // ezo
        // 
        resources.ApplyResources(this.ezo, baa.bgt.cj());
        // ezo holds only the three small buttons eyl, eyk and eyj, so moving ezo moves all three
        // together.
        this.ezo.Controls.Add(this.eyl);
        this.ezo.Controls.Add(this.eyk);
        this.ezo.Controls.Add(this.eyj);
        this.ezo.Name = baa.bgt.cj();
        // 
        // eyl
        // 
        resources.ApplyResources(this.eyl, baa.bgt.adx());
        this.eyl.FlatAppearance.BorderSize = 0;
        this.eyl.Name = baa.bgt.adx();
        this.eza.SetToolTip(this.eyl, resources.GetString(baa.bgt.adY()));
        this.eyl.UseVisualStyleBackColor = true;
        // The handlers s, T and t (for eyl, eyk and eyj) differ only by letter case. C# treats
        // them as three separate members, so changing the case rebinds the button to another
        // method.
        this.eyl.Click += new System.EventHandler(this.s);
        // 
        // eyk
        // 
        resources.ApplyResources(this.eyk, baa.bgt.ady());
        this.eyk.FlatAppearance.BorderSize = 0;
        this.eyk.Name = baa.bgt.ady();
        this.eza.SetToolTip(this.eyk, resources.GetString(baa.bgt.adZ()));
        this.eyk.UseVisualStyleBackColor = true;
        this.eyk.Click += new System.EventHandler(this.T);
        // 
        // eyj
        // 
        resources.ApplyResources(this.eyj, baa.bgt.adz());
        this.eyj.FlatAppearance.BorderSize = 0;
        this.eyj.Name = baa.bgt.adz();
        this.eza.SetToolTip(this.eyj, resources.GetString(baa.bgt.aEA()));
        this.eyj.UseVisualStyleBackColor = true;
        this.eyj.Click += new System.EventHandler(this.t);
        // 
        // weightUnitLabel
        // 
        resources.ApplyResources(this.weightUnitLabel, baa.bgt.de());
        this.weightUnitLabel.Name = baa.bgt.de();
        // 
        // modifyIngredientWeightButton
        // 
        this.modifyIngredientWeightButton.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.modifyIngredientWeightButton, baa.bgt.sn());
        this.modifyIngredientWeightButton.Name = baa.bgt.sn();
        this.eza.SetToolTip(this.modifyIngredientWeightButton, resources.GetString(baa.bgt.aEa()));
        this.modifyIngredientWeightButton.UseVisualStyleBackColor = true;
        this.modifyIngredientWeightButton.Click += new System.EventHandler(this.Y);
        // 
        // rangeLabel
        // 
        resources.ApplyResources(this.rangeLabel, baa.bgt.Dp());
        this.rangeLabel.Name = baa.bgt.Dp();
        // 
        // amountRange
        // 
        this.amountRange.AutoValue = false;
        this.amountRange.BackColor = System.Drawing.Color.White;
        this.amountRange.EnableTracking = true;
        this.amountRange.InfoValue = 50;
        resources.ApplyResources(this.amountRange, baa.bgt.tm());
        // Max is assigned before Min and before the selected bounds, so the later values are
        // compared against a range that already spans 0 to 1000.
        this.amountRange.Max = 1000;
        this.amountRange.Min = 0;
        this.amountRange.Name = baa.bgt.tm();
        // The values nest as 0 ≤ 200 ≤ 500 ≤ 800 ≤ 1000: SelectedMin 200, Value 500 and
        // SelectedMax 800 all lie within Min 0 and Max 1000.
        this.amountRange.SelectedMax = 800;
        this.amountRange.SelectedMin = 200;
        // The tooltip text comes from baa.bgt.E(). The same call also supplies ewh.ChartName
        // further down.
        this.amountRange.ToolTip = baa.bgt.E();
        this.amountRange.Value = 500;
        // RangeChanged is attached after all the values are set. As a result, initializing Min,
        // Max, the selected bounds and Value never calls x during V.
        this.amountRange.RangeChanged += new System.EventHandler(this.x);
        // amountRange and weightTrackBar share the Enter handler W and the MouseUp handler
        // LoadGridLayout. A change to either handler affects both controls.
        this.amountRange.Enter += new System.EventHandler(this.W);
        this.amountRange.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LoadGridLayout);
        // 
        // ingredientMoreButton
        // 
        this.ingredientMoreButton.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
        resources.ApplyResources(this.ingredientMoreButton, baa.bgt.sM());
        this.ingredientMoreButton.Name = baa.bgt.sM();
        this.eza.SetToolTip(this.ingredientMoreButton, resources.GetString(baa.bgt.aEB()));
        this.ingredientMoreButton.UseVisualStyleBackColor = true;
        this.ingredientMoreButton.Click += new System.EventHandler(this.am);
        // 
        // weightTrackBar
        // 
        resources.ApplyResources(this.weightTrackBar, baa.bgt.sh());
        // Minimum keeps its default of 0. With Maximum 1000 and TickFrequency 10, the bar shows
        // 1000 / 10 = 100 intervals, which is 101 tick marks, while Value can still take any
        // integer from 0 to 1000.
        this.weightTrackBar.Maximum = 1000;
        this.weightTrackBar.Name = baa.bgt.sh();
        this.weightTrackBar.TickFrequency = 10;
        // ValueChanged fires for every change, including changes made by code and by the keyboard.
        // A handler that sets Value itself can therefore re-enter UpdateIngredientBar.
        this.weightTrackBar.ValueChanged += new System.EventHandler(this.UpdateIngredientBar);
        this.weightTrackBar.Enter += new System.EventHandler(this.W);
        this.weightTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LoadGridLayout);
        // 
        // ingredientWeightTextBox
        // 
        this.ingredientWeightTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
        // Its back color uses the same RGB triple (192, 255, 192) as the evg and evh column styles
        // further down.
        this.ingredientWeightTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this.ingredientWeightTextBox, baa.bgt.mq());
        this.ingredientWeightTextBox.Name = baa.bgt.mq();
        this.eza.SetToolTip(this.ingredientWeightTextBox, resources.GetString(baa.bgt.aEb()));
        // Validating runs first and may set Cancel to keep focus in the box. Validated, handled by
        // u, runs only when Validating did not cancel.
        this.ingredientWeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.LoadPanelsFromFile);
        this.ingredientWeightTextBox.Validated += new System.EventHandler(this.u);
        // 
        // ingredientLabel
        // 
        this.ingredientLabel.BackColor = System.Drawing.Color.White;
        resources.ApplyResources(this.ingredientLabel, baa.bgt.tn());
        this.ingredientLabel.Name = baa.bgt.tn();
        this.eza.SetToolTip(this.ingredientLabel, resources.GetString(baa.bgt.aEC()));
        // 
        // recipeIngredientGrid
        // 
        this.recipeIngredientGrid.AllowUserToAddRows = false;
        // With no user-added or user-deleted rows there is no blank new-row placeholder. The row
        // count is exactly the number of rows inserted by code, and users cannot remove them.
        this.recipeIngredientGrid.AllowUserToDeleteRows = false;
        // Users may drag columns into a new order, so a column's DisplayIndex can differ from its
        // Index in Columns. Code that reads cells by position should use Index or the column
        // reference.
        this.recipeIngredientGrid.AllowUserToOrderColumns = true;
        this.recipeIngredientGrid.AllowUserToResizeRows = false;
        dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
        // Every second row is drawn WhiteSmoke; the other rows keep the default style.
        this.recipeIngredientGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = System.Drawing.Color.Azure;
        // The header font family comes from baa.bgt.Do() at 8.25 points. The same call is used for
        // the second grid and the custom chart fonts.
        dataGridViewCellStyle2.Font = new System.Drawing.Font(baa.bgt.Do(), 8.25F);
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        // Wrapping lets long header texts break onto several lines instead of being clipped, as
        // long as the header height allows it.
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.recipeIngredientGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
        resources.ApplyResources(this.recipeIngredientGrid, baa.bgt.gX());
        // The array order fixes each column's Index: evf is 0, evg 1, evh 2, and so on up to evv
        // at 16, for 17 columns in total.
        this.recipeIngredientGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.evf,
        this.evg,
        this.evh,
        this.evi,
        this.evj,
        this.evk,
        this.evl,
        this.evm,
        this.evn,
        this.evo,
        this.evp,
        this.evq,
        this.evr,
        this.evs,
        this.evt,
        this.evu,
        this.evv});
        // With EditOnEnter and CellSelect, a cell goes into edit mode as soon as it becomes
        // current. Only evg and evh can actually be edited, because the other 15 columns are
        // read-only.
        this.recipeIngredientGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        // Turning off header visual styles is what makes the Azure back color and selection colors
        // of the header style take effect. With visual styles on, the theme would draw the
        // headers.
        this.recipeIngredientGrid.EnableHeadersVisualStyles = false;
        // MultiSelect false with CellSelect means at most one cell is selected at a time, so
        // SelectedCells holds zero or one entry.
        this.recipeIngredientGrid.MultiSelect = false;
        this.recipeIngredientGrid.Name = baa.bgt.gX();
        this.recipeIngredientGrid.RowHeadersVisible = false;
        this.recipeIngredientGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
        this.recipeIngredientGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.recipeIngredientGrid.ShowEditingIcon = false;
        // LoadPanelsFromFile is subscribed to many events with different delegate types, both here
        // and on other controls. Each subscription binds to the LoadPanelsFromFile member whose
        // parameters fit that delegate.
        this.recipeIngredientGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.LoadPanelsFromFile);
        this.recipeIngredientGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.LoadPanelsFromFile);
        this.recipeIngredientGrid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.RecipeTabs_MouseClick);
        this.recipeIngredientGrid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.RecipeGrid_CellMouseDown);
        // CellPainting fires for every visible cell on every repaint, including header cells. If
        // its handler sets e.Handled, the grid skips its own drawing of that cell.
        this.recipeIngredientGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.LoadPanelsFromFile);
        this.recipeIngredientGrid.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.CreateChartAroundRecipe);
        this.recipeIngredientGrid.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.AddStandardPanels);
        // RowPostPaint fires after each row has been drawn, so anything drawn there appears on top
        // of the cell contents.
        this.recipeIngredientGrid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.LoadPanelsFromFile);
        // SelectionChanged needs an (object, EventArgs) handler, so this subscription binds to an
        // overload of V with that signature, not to the parameterless V being defined here.
        this.recipeIngredientGrid.SelectionChanged += new System.EventHandler(this.V);
        // SortCompare is raised for each pair of rows the grid compares while sorting an unbound
        // grid. A handler that sets e.SortResult must also set e.Handled, or the default
        // comparison is used. Sorted, handled by v, follows once the sort finishes.
        this.recipeIngredientGrid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.LoadPanelsFromFile);
        this.recipeIngredientGrid.Sorted += new System.EventHandler(this.v);
        this.recipeIngredientGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LoadPanelsFromFile);
        // Both MouseDown on the grid as a whole and CellMouseDown on individual cells are
        // subscribed. A press on a cell raises both events, each to its own handler.
        this.recipeIngredientGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ShowResults);
        // 
        // evf
        // 
        this.evf.Frozen = true;
        resources.ApplyResources(this.evf, baa.bgt.ev());
        this.evf.Name = baa.bgt.ev();
        this.evf.ReadOnly = true;
        // 
        // evg
        // 
        dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
        // evg's cells get the green (192, 255, 192) background and no ReadOnly flag, which marks
        // it as one of the two editable columns.
        this.evg.DefaultCellStyle = dataGridViewCellStyle3;
        // Freezing evg at Index 1 keeps columns 0 and 1 fixed during horizontal scrolling, while
        // the 15 columns from evh on scroll. Frozen columns must form a block starting at the
        // left.
        this.evg.Frozen = true;
        resources.ApplyResources(this.evg, baa.bgt.eu());
        this.evg.Name = baa.bgt.eu();
        // 
        // evh
        // 
        dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
        // evh has the same green style and is editable like evg, but it is not frozen, so it
        // scrolls with the rest.
        this.evh.DefaultCellStyle = dataGridViewCellStyle4;
        resources.ApplyResources(this.evh, baa.bgt.gx());
        this.evh.Name = baa.bgt.gx();
        // 
        // evi
        // 
        resources.ApplyResources(this.evi, baa.bgt.pN());
        this.evi.Name = baa.bgt.pN();
        this.evi.ReadOnly = true;
        // 
        // evj
        // 
        resources.ApplyResources(this.evj, baa.bgt.ra());
        this.evj.Name = baa.bgt.ra();
        this.evj.ReadOnly = true;
        // 
        // evk
        // 
        resources.ApplyResources(this.evk, baa.bgt.gY());
        this.evk.Name = baa.bgt.gY();
        this.evk.ReadOnly = true;
        // 
        // evl
        // 
        resources.ApplyResources(this.evl, baa.bgt.rB());
        this.evl.Name = baa.bgt.rB();
        this.evl.ReadOnly = true;
        // 
        // evm
        // 
        resources.ApplyResources(this.evm, baa.bgt.gy());
        this.evm.Name = baa.bgt.gy();
        this.evm.ReadOnly = true;
        // 
        // evn
        // 
        resources.ApplyResources(this.evn, baa.bgt.gZ());
        this.evn.Name = baa.bgt.gZ();
        this.evn.ReadOnly = true;
        // 
        // evo
        // 
        resources.ApplyResources(this.evo, baa.bgt.Oe());
        this.evo.Name = baa.bgt.Oe();
        this.evo.ReadOnly = true;
        // 
        // evp
        // 
        resources.ApplyResources(this.evp, baa.bgt.JE());
        this.evp.Name = baa.bgt.JE();
        this.evp.ReadOnly = true;
        // 
        // evq
        // 
        resources.ApplyResources(this.evq, baa.bgt.rb());
        this.evq.Name = baa.bgt.rb();
        this.evq.ReadOnly = true;
        // 
        // evr
        // 
        resources.ApplyResources(this.evr, baa.bgt.rC());
        this.evr.Name = baa.bgt.rC();
        this.evr.ReadOnly = true;
        // 
        // evs
        // 
        resources.ApplyResources(this.evs, baa.bgt.hQ());
        this.evs.Name = baa.bgt.hQ();
        this.evs.ReadOnly = true;
        // 
        // evt
        // 
        resources.ApplyResources(this.evt, baa.bgt.hq());
        this.evt.Name = baa.bgt.hq();
        this.evt.ReadOnly = true;
        // 
        // evu
        // 
        resources.ApplyResources(this.evu, baa.bgt.kK());
        this.evu.Name = baa.bgt.kK();
        this.evu.ReadOnly = true;
        // 
        // evv
        // 
        this.evv.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        resources.ApplyResources(this.evv, baa.bgt.kk());
        this.evv.Name = baa.bgt.kk();
        this.evv.ReadOnly = true;
        // 
        // evw
        // 
        this.evw.BackColor = System.Drawing.Color.SteelBlue;
        // evw shows a vertical-move cursor and handles the full mouse sequence. MouseDown comes
        // first, then repeated MouseMove, then MouseUp, and a second click also raises
        // DoubleClick.
        this.evw.Cursor = System.Windows.Forms.Cursors.NoMoveVert;
        resources.ApplyResources(this.evw, baa.bgt.tM());
        this.evw.Name = baa.bgt.tM();
        this.evw.DoubleClick += new System.EventHandler(this.bJ);
        this.evw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoadPanelsFromFile);
        this.evw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AddStandardPanels);
        this.evw.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RecipeTabs_MouseClick);
        // 
        // eza
        // 
        this.eza.Popup += new System.Windows.Forms.PopupEventHandler(this.ToolTip_Popup);
        // 
        // ezr
        // 
        this.ezr.BackColor = System.Drawing.SystemColors.Control;
        // UseVisualStyleBackColor false keeps the Control-colored back visible. ezr sits inside
        // ezq next to the flow panel ezp.
        resources.ApplyResources(this.ezr, baa.bgt.cb());
        this.ezr.FlatAppearance.BorderSize = 0;
        this.ezr.Name = baa.bgt.cb();
        this.eza.SetToolTip(this.ezr, resources.GetString(baa.bgt.np()));
        this.ezr.UseVisualStyleBackColor = false;
        this.ezr.Click += new System.EventHandler(this.CompareChart_Click);
        // 
        // ewc
        // 
        this.ewc.BackColor = System.Drawing.SystemColors.Control;
        resources.ApplyResources(this.ewc, baa.bgt.mA());
        this.ewc.FlatAppearance.BorderSize = 0;
        this.ewc.Name = baa.bgt.mA();
        this.eza.SetToolTip(this.ewc, resources.GetString(baa.bgt.aEc()));
        this.ewc.UseVisualStyleBackColor = false;
        this.ewc.Click += new System.EventHandler(this.aZ);
        // ewc handles both MouseDown (h) and Click (aZ). For a left click, MouseDown runs first
        // and Click follows after release; other mouse buttons raise only MouseDown.
        this.ewc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.h);
        // 
        // ezt
        // 
        this.ezt.BackColor = System.Drawing.Color.SkyBlue;
        // SkyBlue sets ezt apart from its Control-colored neighbor ewc inside the ezs panel.
        resources.ApplyResources(this.ezt, baa.bgt.aED());
        this.ezt.FlatAppearance.BorderSize = 0;
        this.ezt.Name = baa.bgt.aED();
        this.eza.SetToolTip(this.ezt, resources.GetString(baa.bgt.aEd()));
        this.ezt.UseVisualStyleBackColor = false;
        this.ezt.Click += new System.EventHandler(this.BalanceToCompare_Click);
        // 
        // ewe
        // 
        resources.ApplyResources(this.ewe, baa.bgt.sZ());
        this.ewe.FlatAppearance.BorderSize = 0;
        this.ewe.Name = baa.bgt.sZ();
        this.eza.SetToolTip(this.ewe, resources.GetString(baa.bgt.aEE()));
        this.ewe.UseVisualStyleBackColor = true;
        this.ewe.Click += new System.EventHandler(this.ak);
        // 
        // eyx
        // 
        resources.ApplyResources(this.eyx, baa.bgt.aEe());
        this.eyx.FlatAppearance.BorderSize = 0;
        this.eyx.Name = baa.bgt.aEe();
        this.eza.SetToolTip(this.eyx, resources.GetString(baa.bgt.aEF()));
        this.eyx.UseVisualStyleBackColor = true;
        this.eyx.Click += new System.EventHandler(this.al);
        // 
        // eyy
        // 
        resources.ApplyResources(this.eyy, baa.bgt.aEf());
        this.eyy.FlatAppearance.BorderSize = 0;
        this.eyy.Name = baa.bgt.aEf();
        this.eza.SetToolTip(this.eyy, resources.GetString(baa.bgt.aEG()));
        this.eyy.UseVisualStyleBackColor = true;
        this.eyy.Click += new System.EventHandler(this.aL);
        // 
        // ezn
        // 
        resources.ApplyResources(this.ezn, baa.bgt.aEg());
        this.ezn.BackColor = System.Drawing.Color.White;
        this.ezn.FlatAppearance.BorderSize = 0;
        this.ezn.Name = baa.bgt.aEg();
        this.eza.SetToolTip(this.ezn, resources.GetString(baa.bgt.aEH()));
        this.ezn.UseVisualStyleBackColor = false;
        this.ezn.Click += new System.EventHandler(this.bM);
        // 
        // ewg
        // 
        this.ewg.BackColor = System.Drawing.SystemColors.Info;
        this.ewg.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
        resources.ApplyResources(this.ewg, baa.bgt.TA());
        this.ewg.Name = baa.bgt.TA();
        this.eza.SetToolTip(this.ewg, resources.GetString(baa.bgt.aEh()));
        this.ewg.UseVisualStyleBackColor = false;
        this.ewg.Click += new System.EventHandler(this.BF);
        // 
        // eyz
        // 
        this.eyz.BackColor = System.Drawing.SystemColors.Control;
        // DropDownList lets the user only pick existing items, never type new text.
        // SelectedIndexChanged, handled by aK, also fires when code changes the selection.
        this.eyz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.eyz.FormattingEnabled = true;
        resources.ApplyResources(this.eyz, baa.bgt.aEI());
        this.eyz.Name = baa.bgt.aEI();
        this.eza.SetToolTip(this.eyz, resources.GetString(baa.bgt.aEi()));
        this.eyz.SelectedIndexChanged += new System.EventHandler(this.aK);
        // 
        // ewk
        // 
        resources.ApplyResources(this.ewk, baa.bgt.TB());
        this.ewk.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
        // ewk draws its text in green and keeps the visual-style background.
        this.ewk.ForeColor = System.Drawing.Color.Green;
        this.ewk.Name = baa.bgt.TB();
        this.eza.SetToolTip(this.ewk, resources.GetString(baa.bgt.aEJ()));
        this.ewk.UseVisualStyleBackColor = true;
        this.ewk.Click += new System.EventHandler(this.Bk);
        // 
        // ewl
        // 
        this.ewl.BackColor = System.Drawing.SystemColors.ControlLight;
        this.ewl.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        this.ewl.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ewl, baa.bgt.Tc());
        this.ewl.Name = baa.bgt.Tc();
        this.eza.SetToolTip(this.ewl, resources.GetString(baa.bgt.aEj()));
        this.ewl.UseVisualStyleBackColor = false;
        this.ewl.Click += new System.EventHandler(this.Bu);
        // 
        // ewm
        // 
        this.ewm.BackColor = System.Drawing.SystemColors.ControlLight;
        this.ewm.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        this.ewm.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ewm, baa.bgt.Td());
        this.ewm.Name = baa.bgt.Td();
        this.eza.SetToolTip(this.ewm, resources.GetString(baa.bgt.aEK()));
        this.ewm.UseVisualStyleBackColor = false;
        this.ewm.Click += new System.EventHandler(this.PanelMenuButton_Click);
        // 
        // ewo
        // 
        resources.ApplyResources(this.ewo, baa.bgt.aEk());
        this.ewo.FlatAppearance.BorderSize = 0;
        this.ewo.Name = baa.bgt.aEk();
        this.eza.SetToolTip(this.ewo, resources.GetString(baa.bgt.aEL()));
        this.ewo.UseVisualStyleBackColor = true;
        this.ewo.Click += new System.EventHandler(this.aE);
        // 
        // ewp
        // 
        this.ewp.BackColor = System.Drawing.SystemColors.Control;
        this.ewp.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        this.ewp.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ewp, baa.bgt.TF());
        this.ewp.Name = baa.bgt.TF();
        this.eza.SetToolTip(this.ewp, resources.GetString(baa.bgt.aEl()));
        this.ewp.UseVisualStyleBackColor = false;
        this.ewp.Click += new System.EventHandler(this.Bt);
        // 
        // ewq
        // 
        this.ewq.BackColor = System.Drawing.SystemColors.Control;
        this.ewq.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        this.ewq.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ewq, baa.bgt.TG());
        this.ewq.Name = baa.bgt.TG();
        this.eza.SetToolTip(this.ewq, resources.GetString(baa.bgt.aEM()));
        this.ewq.UseVisualStyleBackColor = false;
        this.ewq.Click += new System.EventHandler(this.WizardButton_Click);
        // 
        // ewr
        // 
        resources.ApplyResources(this.ewr, baa.bgt.aEm());
        this.ewr.Name = baa.bgt.aEm();
        this.eza.SetToolTip(this.ewr, resources.GetString(baa.bgt.aEN()));
        this.ewr.UseVisualStyleBackColor = true;
        this.ewr.Click += new System.EventHandler(this.Be);
        // 
        // ews
        // 
        resources.ApplyResources(this.ews, baa.bgt.aEn());
        this.ews.Name = baa.bgt.aEn();
        this.eza.SetToolTip(this.ews, resources.GetString(baa.bgt.aEO()));
        this.ews.UseVisualStyleBackColor = true;
        this.ews.Click += new System.EventHandler(this.BE);
        // 
        // ewt
        // 
        resources.ApplyResources(this.ewt, baa.bgt.aEo());
        this.ewt.FlatAppearance.BorderSize = 0;
        this.ewt.Name = baa.bgt.aEo();
        this.eza.SetToolTip(this.ewt, resources.GetString(baa.bgt.aEP()));
        this.ewt.UseVisualStyleBackColor = true;
        this.ewt.Click += new System.EventHandler(this.BK);
        // 
        // ewu
        // 
        resources.ApplyResources(this.ewu, baa.bgt.TM());
        this.ewu.FlatAppearance.BorderSize = 0;
        this.ewu.Name = baa.bgt.TM();
        this.eza.SetToolTip(this.ewu, resources.GetString(baa.bgt.aEp()));
        this.ewu.UseVisualStyleBackColor = true;
        this.ewu.Click += new System.EventHandler(this.aF);
        // 
        // ewv
        // 
        resources.ApplyResources(this.ewv, baa.bgt.Ne());
        this.ewv.FlatAppearance.BorderSize = 0;
        this.ewv.Name = baa.bgt.Ne();
        this.eza.SetToolTip(this.ewv, resources.GetString(baa.bgt.aEQ()));
        this.ewv.UseVisualStyleBackColor = true;
        this.ewv.Click += new System.EventHandler(this.ae);
        // 
        // eww
        // 
        resources.ApplyResources(this.eww, baa.bgt.lg());
        this.eww.FlatAppearance.BorderSize = 0;
        this.eww.Name = baa.bgt.lg();
        this.eza.SetToolTip(this.eww, resources.GetString(baa.bgt.aEq()));
        this.eww.UseVisualStyleBackColor = true;
        this.eww.Click += new System.EventHandler(this.ProductionButton_Click);
        // eww has a Click handler and a separate MouseDown handler, I. A left click runs both; a
        // right click runs only I.
        this.eww.MouseDown += new System.Windows.Forms.MouseEventHandler(this.I);
        // 
        // ewx
        // 
        resources.ApplyResources(this.ewx, baa.bgt.aER());
        this.ewx.Name = baa.bgt.aER();
        this.eza.SetToolTip(this.ewx, resources.GetString(baa.bgt.aEr()));
        this.ewx.UseVisualStyleBackColor = true;
        this.ewx.Click += new System.EventHandler(this.Bl);
        // 
        // ewy
        // 
        resources.ApplyResources(this.ewy, baa.bgt.aES());
        this.ewy.Name = baa.bgt.aES();
        this.eza.SetToolTip(this.ewy, resources.GetString(baa.bgt.aEs()));
        this.ewy.UseVisualStyleBackColor = true;
        // ewy reacts only to MouseDown (f), so pressing it does something even without a release,
        // and keyboard activation by Enter or Space raises no handler.
        this.ewy.MouseDown += new System.Windows.Forms.MouseEventHandler(this.f);
        // 
        // ewz
        // 
        resources.ApplyResources(this.ewz, baa.bgt.aET());
        this.ewz.Name = baa.bgt.aET();
        this.eza.SetToolTip(this.ewz, resources.GetString(baa.bgt.aEt()));
        this.ewz.UseVisualStyleBackColor = true;
        this.ewz.Click += new System.EventHandler(this.Bm);
        // 
        // exb
        // 
        this.exb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.exb.FormattingEnabled = true;
        resources.ApplyResources(this.exb, baa.bgt.tr());
        this.exb.Name = baa.bgt.tr();
        // Sorted keeps exb's items alphabetical. Each added item is inserted at its sorted
        // position, so an item's index can change whenever another item is added.
        this.exb.Sorted = true;
        this.eza.SetToolTip(this.exb, resources.GetString(baa.bgt.aEU()));
        this.exb.SelectedIndexChanged += new System.EventHandler(this.Z);
        // 
        // exc
        // 
        resources.ApplyResources(this.exc, baa.bgt.aEu());
        this.exc.Name = baa.bgt.aEu();
        this.eza.SetToolTip(this.exc, resources.GetString(baa.bgt.aEV()));
        this.exc.UseVisualStyleBackColor = true;
        this.exc.Click += new System.EventHandler(this.RecipeDatabaseButton_Click);
        // 
        // exd
        // 
        resources.ApplyResources(this.exd, baa.bgt.aEv());
        // CheckedBackColor only shows when the check box is drawn as a flat button, which depends
        // on Appearance and FlatStyle values from the resources.
        this.exd.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(180)))), ((int)(((byte)(65)))));
        this.exd.Name = baa.bgt.aEv();
        this.eza.SetToolTip(this.exd, resources.GetString(baa.bgt.aEW()));
        this.exd.UseVisualStyleBackColor = true;
        // CheckedChanged fires for both checking and unchecking, so Bf must read exd.Checked to
        // learn the new state.
        this.exd.CheckedChanged += new System.EventHandler(this.Bf);
        // 
        // ewi
        // 
        chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
        // Both axes get silver major grid lines, so the plotted series stand out against a light
        // grid.
        chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
        // The area name comes from baa.bgt.iR(), and each of the six series below takes its
        // ChartArea from the same call. If the strings differ, a series has no area to be drawn
        // in.
        chartArea1.Name = baa.bgt.iR();
        this.ewi.ChartAreas.Add(chartArea1);
        resources.ApplyResources(this.ewi, baa.bgt.ir());
        this.ewi.Name = baa.bgt.ir();
        series1.ChartArea = baa.bgt.iR();
        // Series 1 to 4 are FastLine series, which draw quickly but skip the per-point markers and
        // styling of regular line series.
        series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
        series1.Color = System.Drawing.Color.Blue;
        series1.Name = baa.bgt.iS();
        series2.ChartArea = baa.bgt.iR();
        series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
        series2.Color = System.Drawing.Color.Red;
        series2.Name = baa.bgt.QE();
        series3.ChartArea = baa.bgt.iR();
        series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
        // Series 3 and 4 share the RGB triple (255, 128, 0), so they can only be told apart by
        // their data, not by color.
        series3.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
        series3.Name = baa.bgt.Qe();
        series4.ChartArea = baa.bgt.iR();
        series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
        series4.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
        series4.Name = baa.bgt.QF();
        series5.ChartArea = baa.bgt.iR();
        // Series 5 and 6 are point series with no explicit color, so the chart assigns them colors
        // from its palette.
        series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
        series5.Name = baa.bgt.Qf();
        series6.ChartArea = baa.bgt.iR();
        series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
        series6.Name = baa.bgt.QG();
        // The Add order gives the series indexes 0 to 5, so Series[i] lookups by position depend
        // on these six lines staying in this order.
        this.ewi.Series.Add(series1);
        this.ewi.Series.Add(series2);
        this.ewi.Series.Add(series3);
        this.ewi.Series.Add(series4);
        this.ewi.Series.Add(series5);
        this.ewi.Series.Add(series6);
        this.eza.SetToolTip(this.ewi, resources.GetString(baa.bgt.aEw()));
        // Only DoubleClick is wired on the chart, handled by Bv; single clicks on ewi run no
        // handler.
        this.ewi.DoubleClick += new System.EventHandler(this.Bv);
        // 
        // fad
        // 
        this.fad.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.fad, baa.bgt.aEX());
        this.fad.Name = baa.bgt.aEX();
        this.eza.SetToolTip(this.fad, resources.GetString(baa.bgt.aEx()));
        this.fad.UseVisualStyleBackColor = true;
        this.fad.Click += new System.EventHandler(this.bT);
        // 
        // ezu
        // 
        this.ezu.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.ezu, baa.bgt.aEY());
        this.ezu.Name = baa.bgt.aEY();
        this.eza.SetToolTip(this.ezu, resources.GetString(baa.bgt.aEy()));
        this.ezu.UseVisualStyleBackColor = true;
        this.ezu.Click += new System.EventHandler(this.BalanceButton_Click);
        // 
        // eyw
        // 
        this.eyw.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyw, baa.bgt.Ha());
        this.eyw.Name = baa.bgt.Ha();
        this.eza.SetToolTip(this.eyw, resources.GetString(baa.bgt.aEZ()));
        this.eyw.UseVisualStyleBackColor = true;
        this.eyw.Click += new System.EventHandler(this.Bd);
        // 
        // eyv
        // 
        this.eyv.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyv, baa.bgt.aEz());
        this.eyv.Name = baa.bgt.aEz();
        this.eza.SetToolTip(this.eyv, resources.GetString(baa.bgt.aeA()));
        this.eyv.UseVisualStyleBackColor = true;
        this.eyv.Click += new System.EventHandler(this.RatingButton_Click);
        // 
        // undoRecipeButton
        // 
        this.undoRecipeButton.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.undoRecipeButton, baa.bgt.SK());
        this.undoRecipeButton.Name = baa.bgt.SK();
        this.eza.SetToolTip(this.undoRecipeButton, resources.GetString(baa.bgt.aea()));
        this.undoRecipeButton.UseVisualStyleBackColor = true;
        this.undoRecipeButton.Click += new System.EventHandler(this.an);
        // 
        // eyg
        // 
        this.eyg.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyg, baa.bgt.aeB());
        this.eyg.Name = baa.bgt.aeB();
        this.eza.SetToolTip(this.eyg, resources.GetString(baa.bgt.aeb()));
        this.eyg.UseVisualStyleBackColor = true;
        this.eyg.Click += new System.EventHandler(this.BD);
        // 
        // eyh
        // 
        this.eyh.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyh, baa.bgt.aeC());
        this.eyh.Name = baa.bgt.aeC();
        this.eza.SetToolTip(this.eyh, resources.GetString(baa.bgt.aec()));
        this.eyh.UseVisualStyleBackColor = true;
        this.eyh.Click += new System.EventHandler(this.Bc);
        // 
        // redoRecipeButton
        // 
        this.redoRecipeButton.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.redoRecipeButton, baa.bgt.aeD());
        this.redoRecipeButton.Name = baa.bgt.aeD();
        this.eza.SetToolTip(this.redoRecipeButton, resources.GetString(baa.bgt.aed()));
        this.redoRecipeButton.UseVisualStyleBackColor = true;
        this.redoRecipeButton.Click += new System.EventHandler(this.aO);
        // 
        // eyi
        // 
        this.eyi.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyi, baa.bgt.aeE());
        this.eyi.Name = baa.bgt.aeE();
        this.eza.SetToolTip(this.eyi, resources.GetString(baa.bgt.aee()));
        this.eyi.UseVisualStyleBackColor = true;
        this.eyi.Click += new System.EventHandler(this.BC);
        // 
        // eyf
        // 
        this.eyf.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyf, baa.bgt.aeF());
        this.eyf.Name = baa.bgt.aeF();
        this.eza.SetToolTip(this.eyf, resources.GetString(baa.bgt.aef()));
        this.eyf.UseVisualStyleBackColor = true;
        this.eyf.Click += new System.EventHandler(this.Bb);
        // 
        // eyd
        // 
        this.eyd.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eyd, baa.bgt.gz());
        this.eyd.Name = baa.bgt.gz();
        this.eza.SetToolTip(this.eyd, resources.GetString(baa.bgt.lO()));
        this.eyd.UseVisualStyleBackColor = true;
        this.eyd.Click += new System.EventHandler(this.BB);
        // 
        // eye
        // 
        this.eye.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.eye, baa.bgt.aeG());
        this.eye.Name = baa.bgt.aeG();
        this.eza.SetToolTip(this.eye, resources.GetString(baa.bgt.aeg()));
        this.eye.UseVisualStyleBackColor = true;
        this.eye.Click += new System.EventHandler(this.SortButton_Click);
        // 
        // exk
        // 
        resources.ApplyResources(this.exk, baa.bgt.Tt());
        // Minimum stays at 0, so exk spans 0 to 150. With TickFrequency 5 it shows 150 / 5 = 30
        // intervals, which is 31 tick marks.
        this.exk.Maximum = 150;
        this.exk.Name = baa.bgt.Tt();
        this.exk.TickFrequency = 5;
        this.eza.SetToolTip(this.exk, resources.GetString(baa.bgt.aeH()));
        // Like the weight track bar, exk raises ValueChanged for changes made by code as well as
        // by the user, so y also runs whenever code sets exk.Value.
        this.exk.ValueChanged += new System.EventHandler(this.y);
        // 
        // exm
        // 
        resources.ApplyResources(this.exm, baa.bgt.tt());
        this.exm.Name = baa.bgt.tt();
        this.eza.SetToolTip(this.exm, resources.GetString(baa.bgt.aeh()));
        // exm is a plain panel whose contents are drawn by RatingButton_Paint on every repaint.
        // Anything shown in it must be redrawn by that handler each time.
        this.exm.Paint += new System.Windows.Forms.PaintEventHandler(this.RatingButton_Paint);
        // 
        // exn
        // 
        this.exn.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        resources.ApplyResources(this.exn, baa.bgt.aeI());
        this.exn.Name = baa.bgt.aeI();
        this.eza.SetToolTip(this.exn, resources.GetString(baa.bgt.aei()));
        this.exn.UseVisualStyleBackColor = true;
        // exn acts on MouseDown (G) rather than Click, like ewy above.
        this.exn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.G);
        // 
        // exo
        // 
        this.exo.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        resources.ApplyResources(this.exo, baa.bgt.aeJ());
        this.exo.Name = baa.bgt.aeJ();
        this.eza.SetToolTip(this.exo, resources.GetString(baa.bgt.aej()));
        this.exo.UseVisualStyleBackColor = true;
        this.exo.Click += new System.EventHandler(this.BP);
        // 
        // totalWeightTextBox
        // 
        this.totalWeightTextBox.BackColor = System.Drawing.SystemColors.Window;
        this.totalWeightTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this.totalWeightTextBox, baa.bgt.Tx());
        this.totalWeightTextBox.Name = baa.bgt.Tx();
        this.eza.SetToolTip(this.totalWeightTextBox, resources.GetString(baa.bgt.aeK()));
        // totalWeightTextBox follows the same two-step pattern as the ingredient box.
        // IngredientWeightBox_Validating can cancel, and z runs only after an accepted value.
        this.totalWeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.IngredientWeightBox_Validating);
        this.totalWeightTextBox.Validated += new System.EventHandler(this.z);
        // 
        // exs
        // 
        this.exs.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        resources.ApplyResources(this.exs, baa.bgt.aek());
        this.exs.Name = baa.bgt.aek();
        this.eza.SetToolTip(this.exs, resources.GetString(baa.bgt.aeL()));
        this.exs.UseVisualStyleBackColor = true;
        this.exs.Click += new System.EventHandler(this.Bn);
        // 
        // exu
        // 
        this.exu.BackColor = System.Drawing.SystemColors.Window;
        this.exu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        resources.ApplyResources(this.exu, baa.bgt.ta());
        this.exu.Name = baa.bgt.ta();
        this.eza.SetToolTip(this.exu, resources.GetString(baa.bgt.ael()));
        // exu is validated the same way: TotalWeightBox_Validating may cancel, and aA runs only on
        // success.
        this.exu.Validating += new System.ComponentModel.CancelEventHandler(this.TotalWeightBox_Validating);
        this.exu.Validated += new System.EventHandler(this.aA);
        // 
        // exx
        // 
        this.exx.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        resources.ApplyResources(this.exx, baa.bgt.aeM());
        this.exx.Name = baa.bgt.aeM();
        this.eza.SetToolTip(this.exx, resources.GetString(baa.bgt.aem()));
        this.exx.UseVisualStyleBackColor = true;
        this.exx.Click += new System.EventHandler(this.Bo);
        // 
        // exz
        // 
        this.exz.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        resources.ApplyResources(this.exz, baa.bgt.aeN());
        this.exz.Name = baa.bgt.aeN();
        this.eza.SetToolTip(this.exz, resources.GetString(baa.bgt.aen()));
        this.exz.UseVisualStyleBackColor = true;
        this.exz.Click += new System.EventHandler(this.BO);
        // 
        // eya
        // 
        this.eya.BackColor = System.Drawing.SystemColors.Window;
        this.eya.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        // DecimalPlaces 2 shows the value with two decimals, for example 12.50. The Value itself
        // is a decimal, and its range comes from the resources or the defaults.
        this.eya.DecimalPlaces = 2;
        resources.ApplyResources(this.eya, baa.bgt.tF());
        this.eya.Name = baa.bgt.tF();
        this.eza.SetToolTip(this.eya, resources.GetString(baa.bgt.aeO()));
        // ValueChanged fires for changes made by the spinner buttons, typing and code alike, so aa
        // runs whenever eya's Value is set.
        this.eya.ValueChanged += new System.EventHandler(this.aa);
        // 
        // eyb
        // 
        this.eyb.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
        resources.ApplyResources(this.eyb, baa.bgt.aeo());
        this.eyb.Name = baa.bgt.aeo();
        this.eza.SetToolTip(this.eyb, resources.GetString(baa.bgt.aeP()));
        this.eyb.UseVisualStyleBackColor = true;
        this.eyb.Click += new System.EventHandler(this.BN);
        // 
        // faf
        // 
        this.faf.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.faf, baa.bgt.cc());
        this.faf.Name = baa.bgt.cc();
        this.eza.SetToolTip(this.faf, resources.GetString(baa.bgt.nP()));
        this.faf.UseVisualStyleBackColor = true;
        // faf, fad, ewl, ezu, ewm and the other buttons placed in exi below are configured here
        // but only attached to exi near the end of V.
        this.faf.Click += new System.EventHandler(this.EvaporationCalculator_Click);
        // 
        // ewn
        // 
        resources.ApplyResources(this.ewn, baa.bgt.df());
        this.ewn.Name = baa.bgt.df();
        this.eza.SetToolTip(this.ewn, resources.GetString(baa.bgt.aep()));
        // 
        // fai
        // 
        this.fai.FlatAppearance.BorderSize = 0;
        resources.ApplyResources(this.fai, baa.bgt.aeQ());
        this.fai.Name = baa.bgt.aeQ();
        this.eza.SetToolTip(this.fai, resources.GetString(baa.bgt.aeq()));
        this.fai.UseVisualStyleBackColor = true;
        this.fai.Click += new System.EventHandler(this.ChartInfoButton_Click);
        // 
        // printerDialog
        // 
        this.printerDialog.UseEXDialog = true;
        // 
        // fab
        // 
        this.fab.Interval = 1000;
        // With Interval 1000, Tick fires about once per second on the UI thread once the timer is
        // enabled. No tick can overlap a running handler, because ticks are queued through the
        // message loop.
        this.fab.Tick += new System.EventHandler(this.SaveChartAsButton_Click);
        // 
        // evx
        // 
        resources.ApplyResources(this.evx, baa.bgt.cG());
        // evx hosts four children: the split container evy, the panels ewd and ewf, and the grid
        // panel exe.
        this.evx.BackColor = System.Drawing.SystemColors.Control;
        this.evx.Controls.Add(this.evy);
        this.evx.Controls.Add(this.ewd);
        this.evx.Controls.Add(this.ewf);
        this.evx.Controls.Add(this.exe);
        this.evx.Name = baa.bgt.cG();
        // 
        // evy
        // 
        this.evy.BackColor = System.Drawing.Color.Silver;
        resources.ApplyResources(this.evy, baa.bgt.P());
        // FixedPanel Panel2 keeps Panel2's size when evy is resized, so all growth or shrinking
        // goes to Panel1.
        this.evy.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
        this.evy.Name = baa.bgt.P();
        // 
        // evy.Panel1
        // 
        this.evy.Panel1.Controls.Add(this.evz);
        this.evy.Panel1.Controls.Add(this.ezq);
        // 
        // evy.Panel2
        // 
        this.evy.Panel2.Controls.Add(this.ewa);
        this.evy.Panel2.Controls.Add(this.ewb);
        this.evy.Panel2.Controls.Add(this.ezs);
        // SplitterMoved fires only after the user finishes moving the splitter. SizeChanged,
        // handled by Rescale_Click, fires whenever evy's size changes, including during form
        // resizes.
        this.evy.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.LoadPanelsFromFile);
        this.evy.SizeChanged += new System.EventHandler(this.Rescale_Click);
        // 
        // evz
        // 
        this.evz.AllowDrop = true;
        // AllowDrop lets evz take part in drag and drop, but V subscribes only its MouseDown
        // handler, RefreshResults.
        resources.ApplyResources(this.evz, baa.bgt.to());
        this.evz.BackColor = System.Drawing.SystemColors.Control;
        this.evz.Name = baa.bgt.to();
        this.evz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RefreshResults);
        // 
        // ezq
        // 
        resources.ApplyResources(this.ezq, baa.bgt.cK());
        this.ezq.BackColor = System.Drawing.Color.White;
        this.ezq.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        // ezq holds the flow layout panel ezp and the button ezr. Because ezp is a
        // FlowLayoutPanel, any controls added to it are positioned automatically.
        this.ezq.Controls.Add(this.ezp);
        this.ezq.Controls.Add(this.ezr);
        this.ezq.Name = baa.bgt.cK();
        // 
        // ezp
        // 
        resources.ApplyResources(this.ezp, baa.bgt.es());
        this.ezp.BackColor = System.Drawing.Color.White;
        this.ezp.Name = baa.bgt.es();
        // 
        // ewa
        // 
        this.ewa.AcceptsTab = true;
        // AcceptsTab makes the Tab key insert a tab character into ewa instead of moving focus to
        // the next control.
        this.ewa.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resources.ApplyResources(this.ewa, baa.bgt.tP());
        // With automatic drag and drop, ewa accepts dragged text and objects by itself without
        // drag handlers.
        this.ewa.EnableAutoDragDrop = true;
        this.ewa.Name = baa.bgt.tP();
        this.ewa.ShowSelectionMargin = true;
        // LinkClicked fires when a detected link in the text is clicked. TextChanged, handled by
        // ay, fires for every edit and for every change to Text made by code.
        this.ewa.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.LoadPanelsFromFile);
        this.ewa.TextChanged += new System.EventHandler(this.ay);
        this.ewa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RecipeTabs_MouseDoubleClick);
        // 
        // ewb
        // 
        this.ewb.BackColor = System.Drawing.Color.White;
        resources.ApplyResources(this.ewb, baa.bgt.ch());
        this.ewb.Name = baa.bgt.ch();
        // 
        // ezs
        // 
        this.ezs.BackColor = System.Drawing.SystemColors.Control;
        // ezs holds the table faa with its two radio buttons and the buttons ewc and ezt.
        this.ezs.Controls.Add(this.faa);
        this.ezs.Controls.Add(this.ewc);
        this.ezs.Controls.Add(this.ezt);
        resources.ApplyResources(this.ezs, baa.bgt.ck());
        this.ezs.Name = baa.bgt.ck();
        // 
        // faa
        // 
        resources.ApplyResources(this.faa, baa.bgt.aeR());
        // The table places ezz at column 0, row 0 and ezy at column 1, row 0, so the two radio
        // buttons sit side by side.
        this.faa.Controls.Add(this.ezz, 0, 0);
        this.faa.Controls.Add(this.ezy, 1, 0);
        this.faa.Name = baa.bgt.aeR();
        // 
        // ezz
        // 
        resources.ApplyResources(this.ezz, baa.bgt.aer());
        this.ezz.FlatAppearance.BorderSize = 0;
        this.ezz.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
        this.ezz.Name = baa.bgt.aer();
        this.ezz.UseVisualStyleBackColor = true;
        // ezz and ezy share one parent and the handler bP, so they are mutually exclusive.
        // Switching between them fires CheckedChanged twice, once for the button turning off and
        // once for the one turning on, and bP runs both times.
        this.ezz.CheckedChanged += new System.EventHandler(this.bP);
        // 
        // ezy
        // 
        resources.ApplyResources(this.ezy, baa.bgt.aeS());
        // ezy starts checked. Because its handler is attached a few lines later, this initial
        // state does not call bP.
        this.ezy.Checked = true;
        this.ezy.FlatAppearance.BorderSize = 0;
        this.ezy.FlatAppearance.CheckedBackColor = System.Drawing.Color.LightSteelBlue;
        this.ezy.Name = baa.bgt.aeS();
        this.ezy.TabStop = true;
        this.ezy.UseVisualStyleBackColor = true;
        this.ezy.CheckedChanged += new System.EventHandler(this.bP);
        // 
        // ewd
        // 
        this.ewd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        // ewd holds the three buttons ewe, eyx and eyy on a (224, 224, 224) background, the same
        // triple used for ewj and the custom chart's BottomColor.
        this.ewd.Controls.Add(this.ewe);
        this.ewd.Controls.Add(this.eyx);
        this.ewd.Controls.Add(this.eyy);
        resources.ApplyResources(this.ewd, baa.bgt.ci());
        this.ewd.Name = baa.bgt.ci();
        // 
        // ewf
        // 
        this.ewf.Controls.Add(this.fai);
        this.ewf.Controls.Add(this.ezn);
        this.ewf.Controls.Add(this.ewh);
        this.ewf.Controls.Add(this.ewg);
        this.ewf.Controls.Add(this.ewj);
        this.ewf.Controls.Add(this.ewi);
        resources.ApplyResources(this.ewf, baa.bgt.cg());
        this.ewf.Name = baa.bgt.cg();
        // 
        // ewh
        // 
        this.ewh.AutoScale = true;
        this.ewh.BottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        // The chart name comes from baa.bgt.E(), the same call that supplies amountRange.ToolTip.
        this.ewh.ChartName = baa.bgt.E();
        this.ewh.ChartNameColor = System.Drawing.Color.Red;
        this.ewh.ChartNameFont = new System.Drawing.Font(baa.bgt.Do(), 10F, System.Drawing.FontStyle.Bold);
        resources.ApplyResources(this.ewh, baa.bgt.tp());
        // Gradient with TopColor White and BottomColor (224, 224, 224) gives the custom chart a
        // two-color background. How these are combined is up to ChartControl.
        this.ewh.Gradient = true;
        this.ewh.IntervalY = 10F;
        this.ewh.LabelFont = new System.Drawing.Font(baa.bgt.Do(), 8.25F);
        // The Y limits are set to 0 and 100 with an interval of 10 and zero decimals; how they are
        // drawn is decided by ChartControl itself.
        this.ewh.MaxY = 100F;
        this.ewh.MinY = 0F;
        this.ewh.Name = baa.bgt.tp();
        this.ewh.TopColor = System.Drawing.Color.White;
        this.ewh.ValueFont = new System.Drawing.Font(baa.bgt.Do(), 8.25F, System.Drawing.FontStyle.Bold);
        this.ewh.ValueFont2 = new System.Drawing.Font(baa.bgt.Do(), 8.25F, System.Drawing.FontStyle.Bold);
        this.ewh.YAxisDecimals = 0;
        // BarClicked uses ChartControl's own delegate type, so the LoadPanelsFromFile member bound
        // here must match that delegate's parameters.
        this.ewh.BarClicked += new WindowsFormsApp7.ChartControl.BarClickedEventHandler(this.LoadPanelsFromFile);
        // MouseDown on ewh is routed to ICCForm_Load, a different member from the one subscribed
        // to the form's own Load event at the end of V.
        this.ewh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ICCForm_Load);
        // 
        // ewj
        // 
        this.ewj.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
        // ewj receives 20 children: buttons, two custom combo boxes, two labels and the check box
        // exd.
        this.ewj.Controls.Add(this.fag);
        this.ewj.Controls.Add(this.eyz);
        this.ewj.Controls.Add(this.ewk);
        this.ewj.Controls.Add(this.ewn);
        this.ewj.Controls.Add(this.ewo);
        this.ewj.Controls.Add(this.ewp);
        this.ewj.Controls.Add(this.ewq);
        this.ewj.Controls.Add(this.ewr);
        this.ewj.Controls.Add(this.ews);
        this.ewj.Controls.Add(this.ewt);
        this.ewj.Controls.Add(this.ewu);
        this.ewj.Controls.Add(this.ewv);
        this.ewj.Controls.Add(this.eww);
        this.ewj.Controls.Add(this.ewx);
        this.ewj.Controls.Add(this.ewy);
        this.ewj.Controls.Add(this.ewz);
        this.ewj.Controls.Add(this.exa);
        this.ewj.Controls.Add(this.exb);
        this.ewj.Controls.Add(this.exc);
        this.ewj.Controls.Add(this.exd);
        resources.ApplyResources(this.ewj, baa.bgt.tQ());
        this.ewj.Name = baa.bgt.tQ();
        // 
        // fag
        // 
        resources.ApplyResources(this.fag, baa.bgt.CR());
        this.fag.Name = baa.bgt.CR();
        this.fag.UseVisualStyleBackColor = true;
        // fag is one of the few buttons without a tooltip; it only has its Click handler,
        // PacDown_Click.
        this.fag.Click += new System.EventHandler(this.PacDown_Click);
        // 
        // exa
        // 
        resources.ApplyResources(this.exa, baa.bgt.CS());
        this.exa.Name = baa.bgt.CS();
        // 
        // exe
        // 
        this.exe.Controls.Add(this.exf);
        this.exe.Controls.Add(this.exi);
        resources.ApplyResources(this.exe, baa.bgt.ce());
        this.exe.Name = baa.bgt.ce();
        // 
        // exf
        // 
        this.exf.AllowUserToAddRows = false;
        this.exf.AllowUserToDeleteRows = false;
        this.exf.AllowUserToResizeRows = false;
        dataGridViewCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
        dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
        // The alternating-row selection colors equal the row colors, so a selected alternating row
        // looks the same as an unselected one.
        dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
        dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.ControlText;
        this.exf.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
        this.exf.BackgroundColor = System.Drawing.Color.WhiteSmoke;
        this.exf.BorderStyle = System.Windows.Forms.BorderStyle.None;
        dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle6.BackColor = System.Drawing.Color.Azure;
        dataGridViewCellStyle6.Font = new System.Drawing.Font(baa.bgt.Do(), 8.25F);
        dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.exf.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
        resources.ApplyResources(this.exf, baa.bgt.hD());
        // Column headers are hidden, so the header style assigned just above does not show unless
        // ColumnHeadersVisible is turned back on.
        this.exf.ColumnHeadersVisible = false;
        // exf has two columns: exg at Index 0 and exh at Index 1.
        this.exf.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.exg,
        this.exh});
        dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle7.Font = new System.Drawing.Font(baa.bgt.Do(), 8.25F);
        dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.White;
        dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ControlText;
        // WrapMode False keeps each cell on one line and clips long text instead of growing the
        // row.
        dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.exf.DefaultCellStyle = dataGridViewCellStyle7;
        this.exf.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.exf.EnableHeadersVisualStyles = false;
        this.exf.MultiSelect = false;
        this.exf.Name = baa.bgt.hD();
        // ReadOnly on the whole grid overrides EditOnEnter, so no cell of exf ever enters edit
        // mode.
        this.exf.ReadOnly = true;
        this.exf.RowHeadersVisible = false;
        this.exf.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
        // FullRowSelect means a click selects the whole row, so SelectedRows rather than
        // SelectedCells reports the choice; MultiSelect false limits it to one row.
        this.exf.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.exf.ShowEditingIcon = false;
        this.exf.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataStringsGrid_MouseDown);
        // 
        // exg
        // 
        resources.ApplyResources(this.exg, baa.bgt.He());
        this.exg.Name = baa.bgt.He();
        this.exg.ReadOnly = true;
        // 
        // exh
        // 
        this.exh.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        resources.ApplyResources(this.exh, baa.bgt.TT());
        this.exh.Name = baa.bgt.TT();
        this.exh.ReadOnly = true;
        // 
        // exi
        // 
        this.exi.Controls.Add(this.faf);
        this.exi.Controls.Add(this.fad);
        this.exi.Controls.Add(this.ezx);
        this.exi.Controls.Add(this.ewl);
        this.exi.Controls.Add(this.ezu);
        this.exi.Controls.Add(this.ewm);
        this.exi.Controls.Add(this.ezv);
        this.exi.Controls.Add(this.ezw);
        this.exi.Controls.Add(this.eyw);
        this.exi.Controls.Add(this.eyv);
        this.exi.Controls.Add(this.undoRecipeButton);
        this.exi.Controls.Add(this.eyg);
        this.exi.Controls.Add(this.eyh);
        this.exi.Controls.Add(this.redoRecipeButton);
        this.exi.Controls.Add(this.eyi);
        this.exi.Controls.Add(this.eyf);
        this.exi.Controls.Add(this.eyd);
        this.exi.Controls.Add(this.eye);
        this.exi.Controls.Add(this.exj);
        this.exi.Controls.Add(this.exk);
        this.exi.Controls.Add(this.exl);
        this.exi.Controls.Add(this.exm);
        this.exi.Controls.Add(this.exn);
        this.exi.Controls.Add(this.exo);
        this.exi.Controls.Add(this.totalWeightTextBox);
        this.exi.Controls.Add(this.exq);
        this.exi.Controls.Add(this.exr);
        this.exi.Controls.Add(this.exs);
        this.exi.Controls.Add(this.exu);
        this.exi.Controls.Add(this.exv);
        this.exi.Controls.Add(this.exw);
        this.exi.Controls.Add(this.exx);
        this.exi.Controls.Add(this.exy);
        this.exi.Controls.Add(this.exz);
        this.exi.Controls.Add(this.eya);
        this.exi.Controls.Add(this.eyb);
        this.exi.Controls.Add(this.eyc);
        resources.ApplyResources(this.exi, baa.bgt.cF());
        this.exi.Name = baa.bgt.cF();
        // 
        // ezx
        // 
        resources.ApplyResources(this.ezx, baa.bgt.aes());
        // ezx is the only label here with an explicit fore color, blue.
        this.ezx.ForeColor = System.Drawing.Color.Blue;
        this.ezx.Name = baa.bgt.aes();
        // 
        // ezv
        // 
        this.ezv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ezv.FormattingEnabled = true;
        resources.ApplyResources(this.ezv, baa.bgt.aeT());
        this.ezv.Name = baa.bgt.aeT();
        // ezv raises SelectedIndexChanged for changes made by code as well as by the user, and
        // SelectDataButton_Click handles both.
        this.ezv.SelectedIndexChanged += new System.EventHandler(this.SelectDataButton_Click);
        // 
        // ezw
        // 
        resources.ApplyResources(this.ezw, baa.bgt.dN());
        this.ezw.Name = baa.bgt.dN();
        // 
        // exj
        // 
        resources.ApplyResources(this.exj, baa.bgt.ti());
        this.exj.Name = baa.bgt.ti();
        // 
        // exl
        // 
        resources.ApplyResources(this.exl, baa.bgt.DP());
        this.exl.Name = baa.bgt.DP();
        // 
        // exq
        // 
        resources.ApplyResources(this.exq, baa.bgt.CV());
        this.exq.Name = baa.bgt.CV();
        // 
        // exr
        // 
        resources.ApplyResources(this.exr, baa.bgt.CX());
        this.exr.Name = baa.bgt.CX();
        // 
        // exv
        // 
        resources.ApplyResources(this.exv, baa.bgt.OE());
        this.exv.Name = baa.bgt.OE();
        // 
        // exw
        // 
        resources.ApplyResources(this.exw, baa.bgt.LP());
        this.exw.Name = baa.bgt.LP();
        // 
        // exy
        // 
        resources.ApplyResources(this.exy, baa.bgt.CY());
        this.exy.Name = baa.bgt.CY();
        // 
        // eyc
        // 
        resources.ApplyResources(this.eyc, baa.bgt.Lo());
        this.eyc.Name = baa.bgt.Lo();
        // 
        // euu
        // 
        this.euu.AllowDrop = true;
        // AllowDrop lets the tab control take part in drag and drop, and its background is white
        // like the eum panel.
        this.euu.BackColor = System.Drawing.Color.White;
        resources.ApplyResources(this.euu, baa.bgt.ka());
        // DoubleClickIndex, RightClickIndex and SelectedIndex all start at 0. These are set before
        // the event subscriptions below, so the initial values raise none of them.
        this.euu.DoubleClickIndex = 0;
        this.euu.Name = baa.bgt.ka();
        this.euu.RightClickIndex = 0;
        this.euu.SelectedIndex = 0;
        // MyTabControl raises four events: selection change (aM), a right-clicked button (ap), a
        // double-clicked button (CompareData_Click) and a new-tab request
        // (TotalWeightBox_Validated).
        this.euu.SelectedIndexChanged += new System.EventHandler(this.aM);
        this.euu.ButtonRightClicked += new System.EventHandler(this.ap);
        this.euu.ButtonDoubleClicked += new System.EventHandler(this.CompareData_Click);
        this.euu.NewTabClicked += new System.EventHandler(this.TotalWeightBox_Validated);
        // 
        // faj
        // 
        resources.ApplyResources(this.faj, baa.bgt.Gq());
        this.faj.FlatAppearance.BorderSize = 0;
        this.faj.Name = baa.bgt.Gq();
        // faj is added last to eum, which makes it the lowest of eum's 28 children in the z-order.
        this.eza.SetToolTip(this.faj, resources.GetString(baa.bgt.lo()));
        this.faj.Click += new System.EventHandler(this.bY);
        // 
        // ICCForm
        // 
        resources.ApplyResources(this, baa.bgt.u());
        // Dpi scaling makes the form resize its controls by the ratio of the current screen DPI to
        // the DPI recorded in the resources. For example, 144 against 96 scales sizes by 1.5.
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        // Six controls go straight onto the form, starting with evx and ending with eum. If the
        // resources dock them, eum, added last, takes its edge first and evx takes what remains.
        this.Controls.Add(this.evx);
        this.Controls.Add(this.evw);
        this.Controls.Add(this.recipeIngredientGrid);
        this.Controls.Add(this.euv);
        this.Controls.Add(this.euu);
        this.Controls.Add(this.eum);
        // The form's Name comes from baa.bgt.aet(), a different call from the baa.bgt.u() key used
        // for the form's resources.
        this.Name = baa.bgt.aet();
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
        // FormClosing can cancel the close, while FormClosed runs after it has happened. Both
        // events, plus Load and DpiChanged, go to LoadPanelsFromFile members that match each
        // signature.
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoadPanelsFromFile);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoadPanelsFromFile);
        this.Load += new System.EventHandler(this.LoadPanelsFromFile);
        // Shown fires once, after Load, when the form is first displayed. SelectBestMatchingChart
        // runs then, after the controls have their final sizes.
        this.Shown += new System.EventHandler(this.SelectBestMatchingChart);
        this.DpiChanged += new System.Windows.Forms.DpiChangedEventHandler(this.LoadPanelsFromFile);
        // SizeChanged fires for every resize of the form, including during DPI scaling, and is
        // handled by ToolsButton_Click.
        this.SizeChanged += new System.EventHandler(this.ToolsButton_Click);
        // DpiChangedBeforeParent and DpiChangedAfterParent are control-level DPI events that the
        // form subscribes on itself, handled by FreezingCurveButton_Click and
        // NutrientsButton_Click.
        this.DpiChangedBeforeParent += new System.EventHandler(this.FreezingCurveButton_Click);
        this.DpiChangedAfterParent += new System.EventHandler(this.NutrientsButton_Click);
        // ResumeLayout(false) re-enables layout without running it immediately. Containers that
        // are also given PerformLayout, such as euv, Panel1, ewj and exi, lay out their children
        // right away; the others wait for the next layout pass.
        this.eum.ResumeLayout(false);
        this.euv.ResumeLayout(false);
        this.euv.PerformLayout();
        this.ezo.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.weightTrackBar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.recipeIngredientGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ewi)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.exk)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.eya)).EndInit();
        this.evx.ResumeLayout(false);
        this.evy.Panel1.ResumeLayout(false);
        this.evy.Panel1.PerformLayout();
        this.evy.Panel2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.evy)).EndInit();
        this.evy.ResumeLayout(false);
        this.ezq.ResumeLayout(false);
        this.ezs.ResumeLayout(false);
        this.faa.ResumeLayout(false);
        this.ewd.ResumeLayout(false);
        this.ewf.ResumeLayout(false);
        this.ewj.ResumeLayout(false);
        this.ewj.PerformLayout();
        this.exe.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.exf)).EndInit();
        this.exi.ResumeLayout(false);
        this.exi.PerformLayout();
        // The form resumes last with false, so its first real layout pass happens when it is shown
        // or next laid out, after every child has been configured.
        this.ResumeLayout(false);
    }
}
