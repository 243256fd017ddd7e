namespace IceCreamCalculator
{
    public partial class NutrientsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NutrientsForm));
            this._panelNutrientsPer = new System.Windows.Forms.Panel();
            this._textNutrientMain = new System.Windows.Forms.TextBox();
            this._labelIngredients = new System.Windows.Forms.Label();
            this._panelNutrients = new System.Windows.Forms.Panel();
            this._labelPotasiump = new System.Windows.Forms.Label();
            this._labelIronp = new System.Windows.Forms.Label();
            this._labelCalciump = new System.Windows.Forms.Label();
            this._labelVitDp = new System.Windows.Forms.Label();
            this._labelSaltVp = new System.Windows.Forms.Label();
            this._labelProtVp = new System.Windows.Forms.Label();
            this._labelFibVp = new System.Windows.Forms.Label();
            this._labelSugarsVp = new System.Windows.Forms.Label();
            this._labelSugarVp = new System.Windows.Forms.Label();
            this._labelCarboVp = new System.Windows.Forms.Label();
            this._labelExtra2 = new System.Windows.Forms.Label();
            this._labelVaSodiump = new System.Windows.Forms.Label();
            this._labelCholesterolp = new System.Windows.Forms.Label();
            this._labelExtra3 = new System.Windows.Forms.Label();
            this._labelSatFatp = new System.Windows.Forms.Label();
            this._labelValueFatp = new System.Windows.Forms.Label();
            this._labelExtra4 = new System.Windows.Forms.Label();
            this._labelExtra5 = new System.Windows.Forms.Label();
            this._labelKaliummg = new System.Windows.Forms.Label();
            this._labelVaKalium = new System.Windows.Forms.Label();
            this._labelIronmg = new System.Windows.Forms.Label();
            this._labelVaIron = new System.Windows.Forms.Label();
            this._labelCalciummg = new System.Windows.Forms.Label();
            this._labelVaCalcium = new System.Windows.Forms.Label();
            this._labelVitDug = new System.Windows.Forms.Label();
            this._labelVaVitD = new System.Windows.Forms.Label();
            this._labelAddedSugarsValg = new System.Windows.Forms.Label();
            this._labelAddedSugars = new System.Windows.Forms.Label();
            this._labelCholesterolmg = new System.Windows.Forms.Label();
            this._labelCholesterol = new System.Windows.Forms.Label();
            this._labelFatTransg = new System.Windows.Forms.Label();
            this._labelFatTrans = new System.Windows.Forms.Label();
            this._labelExtra1 = new System.Windows.Forms.Label();
            this._buttonInfo = new System.Windows.Forms.Button();
            this._checkBoxAddins = new System.Windows.Forms.CheckBox();
            this._labelVaSodiummg = new System.Windows.Forms.Label();
            this._labelVaSodium = new System.Windows.Forms.Label();
            this._buttonChange = new System.Windows.Forms.Button();
            this._labelInfo = new System.Windows.Forms.Label();
            this._labelValueCarbo = new System.Windows.Forms.Label();
            this._labelValueCarbol = new System.Windows.Forms.Label();
            this._labelCal0 = new System.Windows.Forms.Label();
            this._labelCal = new System.Windows.Forms.Label();
            this._labelVaSaltg = new System.Windows.Forms.Label();
            this._labelVaSalt = new System.Windows.Forms.Label();
            this._labelProtValueg = new System.Windows.Forms.Label();
            this._labelProt = new System.Windows.Forms.Label();
            this._labelFibValueg = new System.Windows.Forms.Label();
            this._labelFib = new System.Windows.Forms.Label();
            this._labelSugarValueg = new System.Windows.Forms.Label();
            this._labelSugar = new System.Windows.Forms.Label();
            this._labelVaCarbg = new System.Windows.Forms.Label();
            this._labelVaCarb = new System.Windows.Forms.Label();
            this._labelVaSatg = new System.Windows.Forms.Label();
            this._labelVaSat = new System.Windows.Forms.Label();
            this._labelValueFatg = new System.Windows.Forms.Label();
            this._labelValueFat = new System.Windows.Forms.Label();
            this._labelkJ1 = new System.Windows.Forms.Label();
            this._labelkJ = new System.Windows.Forms.Label();
            this._labelPerG = new System.Windows.Forms.Label();
            this._labelPer = new System.Windows.Forms.Label();
            this._labelNutritionFacts = new System.Windows.Forms.Label();
            this._buttonInfoCalciumD = new System.Windows.Forms.Button();
            this._panelNutrientsPer.SuspendLayout();
            this._panelNutrients.SuspendLayout();
            this.SuspendLayout();
            // 
            // _panelNutrientsPer
            // 
            this._panelNutrientsPer.BackColor = System.Drawing.Color.AliceBlue;
            this._panelNutrientsPer.Controls.Add(this._textNutrientMain);
            this._panelNutrientsPer.Controls.Add(this._labelIngredients);
            resources.ApplyResources(this._panelNutrientsPer, "_panelNutrientsPer");
            this._panelNutrientsPer.Name = "_panelNutrientsPer";
            // 
            // _textNutrientMain
            // 
            this._textNutrientMain.BackColor = System.Drawing.Color.AliceBlue;
            this._textNutrientMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this._textNutrientMain, "_textNutrientMain");
            this._textNutrientMain.Name = "_textNutrientMain";
            this._textNutrientMain.ReadOnly = true;
            // 
            // _labelIngredients
            // 
            this._labelIngredients.BackColor = System.Drawing.Color.AliceBlue;
            resources.ApplyResources(this._labelIngredients, "_labelIngredients");
            this._labelIngredients.ForeColor = System.Drawing.Color.Blue;
            this._labelIngredients.Name = "_labelIngredients";
            // 
            // _panelNutrients
            // 
            this._panelNutrients.BackColor = System.Drawing.Color.White;
            this._panelNutrients.Controls.Add(this._buttonInfoCalciumD);
            this._panelNutrients.Controls.Add(this._labelPotasiump);
            this._panelNutrients.Controls.Add(this._labelIronp);
            this._panelNutrients.Controls.Add(this._labelCalciump);
            this._panelNutrients.Controls.Add(this._labelVitDp);
            this._panelNutrients.Controls.Add(this._labelSaltVp);
            this._panelNutrients.Controls.Add(this._labelProtVp);
            this._panelNutrients.Controls.Add(this._labelFibVp);
            this._panelNutrients.Controls.Add(this._labelSugarsVp);
            this._panelNutrients.Controls.Add(this._labelSugarVp);
            this._panelNutrients.Controls.Add(this._labelCarboVp);
            this._panelNutrients.Controls.Add(this._labelExtra2);
            this._panelNutrients.Controls.Add(this._labelVaSodiump);
            this._panelNutrients.Controls.Add(this._labelCholesterolp);
            this._panelNutrients.Controls.Add(this._labelExtra3);
            this._panelNutrients.Controls.Add(this._labelSatFatp);
            this._panelNutrients.Controls.Add(this._labelValueFatp);
            this._panelNutrients.Controls.Add(this._labelExtra4);
            this._panelNutrients.Controls.Add(this._labelExtra5);
            this._panelNutrients.Controls.Add(this._labelKaliummg);
            this._panelNutrients.Controls.Add(this._labelVaKalium);
            this._panelNutrients.Controls.Add(this._labelIronmg);
            this._panelNutrients.Controls.Add(this._labelVaIron);
            this._panelNutrients.Controls.Add(this._labelCalciummg);
            this._panelNutrients.Controls.Add(this._labelVaCalcium);
            this._panelNutrients.Controls.Add(this._labelVitDug);
            this._panelNutrients.Controls.Add(this._labelVaVitD);
            this._panelNutrients.Controls.Add(this._labelAddedSugarsValg);
            this._panelNutrients.Controls.Add(this._labelAddedSugars);
            this._panelNutrients.Controls.Add(this._labelCholesterolmg);
            this._panelNutrients.Controls.Add(this._labelCholesterol);
            this._panelNutrients.Controls.Add(this._labelFatTransg);
            this._panelNutrients.Controls.Add(this._labelFatTrans);
            this._panelNutrients.Controls.Add(this._labelExtra1);
            this._panelNutrients.Controls.Add(this._buttonInfo);
            this._panelNutrients.Controls.Add(this._checkBoxAddins);
            this._panelNutrients.Controls.Add(this._labelVaSodiummg);
            this._panelNutrients.Controls.Add(this._labelVaSodium);
            this._panelNutrients.Controls.Add(this._buttonChange);
            this._panelNutrients.Controls.Add(this._labelInfo);
            this._panelNutrients.Controls.Add(this._labelValueCarbo);
            this._panelNutrients.Controls.Add(this._labelValueCarbol);
            this._panelNutrients.Controls.Add(this._labelCal0);
            this._panelNutrients.Controls.Add(this._labelCal);
            this._panelNutrients.Controls.Add(this._labelVaSaltg);
            this._panelNutrients.Controls.Add(this._labelVaSalt);
            this._panelNutrients.Controls.Add(this._labelProtValueg);
            this._panelNutrients.Controls.Add(this._labelProt);
            this._panelNutrients.Controls.Add(this._labelFibValueg);
            this._panelNutrients.Controls.Add(this._labelFib);
            this._panelNutrients.Controls.Add(this._labelSugarValueg);
            this._panelNutrients.Controls.Add(this._labelSugar);
            this._panelNutrients.Controls.Add(this._labelVaCarbg);
            this._panelNutrients.Controls.Add(this._labelVaCarb);
            this._panelNutrients.Controls.Add(this._labelVaSatg);
            this._panelNutrients.Controls.Add(this._labelVaSat);
            this._panelNutrients.Controls.Add(this._labelValueFatg);
            this._panelNutrients.Controls.Add(this._labelValueFat);
            this._panelNutrients.Controls.Add(this._labelkJ1);
            this._panelNutrients.Controls.Add(this._labelkJ);
            this._panelNutrients.Controls.Add(this._labelPerG);
            this._panelNutrients.Controls.Add(this._labelPer);
            this._panelNutrients.Controls.Add(this._labelNutritionFacts);
            resources.ApplyResources(this._panelNutrients, "_panelNutrients");
            this._panelNutrients.Name = "_panelNutrients";
            // 
            // _labelPotasiump
            // 
            this._labelPotasiump.BackColor = System.Drawing.Color.White;
            this._labelPotasiump.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelPotasiump, "_labelPotasiump");
            this._labelPotasiump.Name = "_labelPotasiump";
            // 
            // _labelIronp
            // 
            this._labelIronp.BackColor = System.Drawing.Color.White;
            this._labelIronp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelIronp, "_labelIronp");
            this._labelIronp.Name = "_labelIronp";
            // 
            // _labelCalciump
            // 
            this._labelCalciump.BackColor = System.Drawing.Color.White;
            this._labelCalciump.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelCalciump, "_labelCalciump");
            this._labelCalciump.Name = "_labelCalciump";
            // 
            // _labelVitDp
            // 
            this._labelVitDp.BackColor = System.Drawing.Color.White;
            this._labelVitDp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVitDp, "_labelVitDp");
            this._labelVitDp.Name = "_labelVitDp";
            // 
            // _labelSaltVp
            // 
            this._labelSaltVp.BackColor = System.Drawing.Color.White;
            this._labelSaltVp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelSaltVp, "_labelSaltVp");
            this._labelSaltVp.Name = "_labelSaltVp";
            // 
            // _labelProtVp
            // 
            this._labelProtVp.BackColor = System.Drawing.Color.White;
            this._labelProtVp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelProtVp, "_labelProtVp");
            this._labelProtVp.Name = "_labelProtVp";
            // 
            // _labelFibVp
            // 
            this._labelFibVp.BackColor = System.Drawing.Color.White;
            this._labelFibVp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelFibVp, "_labelFibVp");
            this._labelFibVp.Name = "_labelFibVp";
            // 
            // _labelSugarsVp
            // 
            this._labelSugarsVp.BackColor = System.Drawing.Color.White;
            this._labelSugarsVp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelSugarsVp, "_labelSugarsVp");
            this._labelSugarsVp.Name = "_labelSugarsVp";
            // 
            // _labelSugarVp
            // 
            this._labelSugarVp.BackColor = System.Drawing.Color.White;
            this._labelSugarVp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelSugarVp, "_labelSugarVp");
            this._labelSugarVp.Name = "_labelSugarVp";
            // 
            // _labelCarboVp
            // 
            this._labelCarboVp.BackColor = System.Drawing.Color.White;
            this._labelCarboVp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelCarboVp, "_labelCarboVp");
            this._labelCarboVp.Name = "_labelCarboVp";
            // 
            // _labelExtra2
            // 
            this._labelExtra2.BackColor = System.Drawing.Color.White;
            this._labelExtra2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelExtra2, "_labelExtra2");
            this._labelExtra2.Name = "_labelExtra2";
            // 
            // _labelVaSodiump
            // 
            this._labelVaSodiump.BackColor = System.Drawing.Color.White;
            this._labelVaSodiump.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaSodiump, "_labelVaSodiump");
            this._labelVaSodiump.Name = "_labelVaSodiump";
            // 
            // _labelCholesterolp
            // 
            this._labelCholesterolp.BackColor = System.Drawing.Color.White;
            this._labelCholesterolp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelCholesterolp, "_labelCholesterolp");
            this._labelCholesterolp.Name = "_labelCholesterolp";
            // 
            // _labelExtra3
            // 
            this._labelExtra3.BackColor = System.Drawing.Color.White;
            this._labelExtra3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelExtra3, "_labelExtra3");
            this._labelExtra3.Name = "_labelExtra3";
            // 
            // _labelSatFatp
            // 
            this._labelSatFatp.BackColor = System.Drawing.Color.White;
            this._labelSatFatp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelSatFatp, "_labelSatFatp");
            this._labelSatFatp.Name = "_labelSatFatp";
            // 
            // _labelValueFatp
            // 
            this._labelValueFatp.BackColor = System.Drawing.Color.White;
            this._labelValueFatp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelValueFatp, "_labelValueFatp");
            this._labelValueFatp.Name = "_labelValueFatp";
            // 
            // _labelExtra4
            // 
            this._labelExtra4.BackColor = System.Drawing.Color.White;
            this._labelExtra4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelExtra4, "_labelExtra4");
            this._labelExtra4.Name = "_labelExtra4";
            // 
            // _labelExtra5
            // 
            this._labelExtra5.BackColor = System.Drawing.Color.White;
            this._labelExtra5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelExtra5, "_labelExtra5");
            this._labelExtra5.Name = "_labelExtra5";
            // 
            // _labelKaliummg
            // 
            this._labelKaliummg.BackColor = System.Drawing.Color.White;
            this._labelKaliummg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelKaliummg, "_labelKaliummg");
            this._labelKaliummg.Name = "_labelKaliummg";
            // 
            // _labelVaKalium
            // 
            this._labelVaKalium.BackColor = System.Drawing.Color.White;
            this._labelVaKalium.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaKalium, "_labelVaKalium");
            this._labelVaKalium.Name = "_labelVaKalium";
            // 
            // _labelIronmg
            // 
            this._labelIronmg.BackColor = System.Drawing.Color.White;
            this._labelIronmg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelIronmg, "_labelIronmg");
            this._labelIronmg.Name = "_labelIronmg";
            // 
            // _labelVaIron
            // 
            this._labelVaIron.BackColor = System.Drawing.Color.White;
            this._labelVaIron.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaIron, "_labelVaIron");
            this._labelVaIron.Name = "_labelVaIron";
            // 
            // _labelCalciummg
            // 
            this._labelCalciummg.BackColor = System.Drawing.Color.White;
            this._labelCalciummg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelCalciummg, "_labelCalciummg");
            this._labelCalciummg.Name = "_labelCalciummg";
            // 
            // _labelVaCalcium
            // 
            this._labelVaCalcium.BackColor = System.Drawing.Color.White;
            this._labelVaCalcium.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaCalcium, "_labelVaCalcium");
            this._labelVaCalcium.Name = "_labelVaCalcium";
            // 
            // _labelVitDug
            // 
            this._labelVitDug.BackColor = System.Drawing.Color.White;
            this._labelVitDug.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVitDug, "_labelVitDug");
            this._labelVitDug.Name = "_labelVitDug";
            // 
            // _labelVaVitD
            // 
            this._labelVaVitD.BackColor = System.Drawing.Color.White;
            this._labelVaVitD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaVitD, "_labelVaVitD");
            this._labelVaVitD.Name = "_labelVaVitD";
            // 
            // _labelAddedSugarsValg
            // 
            this._labelAddedSugarsValg.BackColor = System.Drawing.Color.White;
            this._labelAddedSugarsValg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelAddedSugarsValg, "_labelAddedSugarsValg");
            this._labelAddedSugarsValg.Name = "_labelAddedSugarsValg";
            // 
            // _labelAddedSugars
            // 
            this._labelAddedSugars.BackColor = System.Drawing.Color.White;
            this._labelAddedSugars.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelAddedSugars, "_labelAddedSugars");
            this._labelAddedSugars.Name = "_labelAddedSugars";
            // 
            // _labelCholesterolmg
            // 
            this._labelCholesterolmg.BackColor = System.Drawing.Color.White;
            this._labelCholesterolmg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelCholesterolmg, "_labelCholesterolmg");
            this._labelCholesterolmg.Name = "_labelCholesterolmg";
            // 
            // _labelCholesterol
            // 
            this._labelCholesterol.BackColor = System.Drawing.Color.White;
            this._labelCholesterol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelCholesterol, "_labelCholesterol");
            this._labelCholesterol.Name = "_labelCholesterol";
            // 
            // _labelFatTransg
            // 
            this._labelFatTransg.BackColor = System.Drawing.Color.White;
            this._labelFatTransg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelFatTransg, "_labelFatTransg");
            this._labelFatTransg.Name = "_labelFatTransg";
            // 
            // _labelFatTrans
            // 
            this._labelFatTrans.BackColor = System.Drawing.Color.White;
            this._labelFatTrans.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelFatTrans, "_labelFatTrans");
            this._labelFatTrans.Name = "_labelFatTrans";
            // 
            // _labelExtra1
            // 
            this._labelExtra1.BackColor = System.Drawing.Color.White;
            this._labelExtra1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelExtra1, "_labelExtra1");
            this._labelExtra1.Name = "_labelExtra1";
            // 
            // _buttonInfo
            // 
            resources.ApplyResources(this._buttonInfo, "_buttonInfo");
            this._buttonInfo.Name = "_buttonInfo";
            this._buttonInfo.UseVisualStyleBackColor = true;
            this._buttonInfo.Click += new System.EventHandler(this._buttonInfo_Click);
            // 
            // _checkBoxAddins
            // 
            resources.ApplyResources(this._checkBoxAddins, "_checkBoxAddins");
            this._checkBoxAddins.Name = "_checkBoxAddins";
            this._checkBoxAddins.UseVisualStyleBackColor = true;
            this._checkBoxAddins.CheckedChanged += new System.EventHandler(this._checkBoxAddins_CheckedChanged);
            // 
            // _labelVaSodiummg
            // 
            this._labelVaSodiummg.BackColor = System.Drawing.Color.White;
            this._labelVaSodiummg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaSodiummg, "_labelVaSodiummg");
            this._labelVaSodiummg.Name = "_labelVaSodiummg";
            // 
            // _labelVaSodium
            // 
            this._labelVaSodium.BackColor = System.Drawing.Color.White;
            this._labelVaSodium.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaSodium, "_labelVaSodium");
            this._labelVaSodium.Name = "_labelVaSodium";
            // 
            // _buttonChange
            // 
            resources.ApplyResources(this._buttonChange, "_buttonChange");
            this._buttonChange.Name = "_buttonChange";
            this._buttonChange.UseVisualStyleBackColor = true;
            this._buttonChange.Click += new System.EventHandler(this._buttonChange_Click);
            // 
            // _labelInfo
            // 
            this._labelInfo.BackColor = System.Drawing.Color.White;
            this._labelInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelInfo, "_labelInfo");
            this._labelInfo.Name = "_labelInfo";
            // 
            // _labelValueCarbo
            // 
            this._labelValueCarbo.BackColor = System.Drawing.Color.White;
            this._labelValueCarbo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelValueCarbo, "_labelValueCarbo");
            this._labelValueCarbo.Name = "_labelValueCarbo";
            // 
            // _labelValueCarbol
            // 
            this._labelValueCarbol.BackColor = System.Drawing.Color.White;
            this._labelValueCarbol.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelValueCarbol, "_labelValueCarbol");
            this._labelValueCarbol.Name = "_labelValueCarbol";
            // 
            // _labelCal0
            // 
            this._labelCal0.BackColor = System.Drawing.Color.White;
            this._labelCal0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelCal0, "_labelCal0");
            this._labelCal0.Name = "_labelCal0";
            // 
            // _labelCal
            // 
            this._labelCal.BackColor = System.Drawing.Color.White;
            this._labelCal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelCal, "_labelCal");
            this._labelCal.Name = "_labelCal";
            // 
            // _labelVaSaltg
            // 
            this._labelVaSaltg.BackColor = System.Drawing.Color.White;
            this._labelVaSaltg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaSaltg, "_labelVaSaltg");
            this._labelVaSaltg.Name = "_labelVaSaltg";
            // 
            // _labelVaSalt
            // 
            this._labelVaSalt.BackColor = System.Drawing.Color.White;
            this._labelVaSalt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaSalt, "_labelVaSalt");
            this._labelVaSalt.Name = "_labelVaSalt";
            // 
            // _labelProtValueg
            // 
            this._labelProtValueg.BackColor = System.Drawing.Color.White;
            this._labelProtValueg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelProtValueg, "_labelProtValueg");
            this._labelProtValueg.Name = "_labelProtValueg";
            // 
            // _labelProt
            // 
            this._labelProt.BackColor = System.Drawing.Color.White;
            this._labelProt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelProt, "_labelProt");
            this._labelProt.Name = "_labelProt";
            // 
            // _labelFibValueg
            // 
            this._labelFibValueg.BackColor = System.Drawing.Color.White;
            this._labelFibValueg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelFibValueg, "_labelFibValueg");
            this._labelFibValueg.Name = "_labelFibValueg";
            // 
            // _labelFib
            // 
            this._labelFib.BackColor = System.Drawing.Color.White;
            this._labelFib.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelFib, "_labelFib");
            this._labelFib.Name = "_labelFib";
            // 
            // _labelSugarValueg
            // 
            this._labelSugarValueg.BackColor = System.Drawing.Color.White;
            this._labelSugarValueg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelSugarValueg, "_labelSugarValueg");
            this._labelSugarValueg.Name = "_labelSugarValueg";
            // 
            // _labelSugar
            // 
            this._labelSugar.BackColor = System.Drawing.Color.White;
            this._labelSugar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelSugar, "_labelSugar");
            this._labelSugar.Name = "_labelSugar";
            // 
            // _labelVaCarbg
            // 
            this._labelVaCarbg.BackColor = System.Drawing.Color.White;
            this._labelVaCarbg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaCarbg, "_labelVaCarbg");
            this._labelVaCarbg.Name = "_labelVaCarbg";
            // 
            // _labelVaCarb
            // 
            this._labelVaCarb.BackColor = System.Drawing.Color.White;
            this._labelVaCarb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaCarb, "_labelVaCarb");
            this._labelVaCarb.Name = "_labelVaCarb";
            // 
            // _labelVaSatg
            // 
            this._labelVaSatg.BackColor = System.Drawing.Color.White;
            this._labelVaSatg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaSatg, "_labelVaSatg");
            this._labelVaSatg.Name = "_labelVaSatg";
            // 
            // _labelVaSat
            // 
            this._labelVaSat.BackColor = System.Drawing.Color.White;
            this._labelVaSat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelVaSat, "_labelVaSat");
            this._labelVaSat.Name = "_labelVaSat";
            // 
            // _labelValueFatg
            // 
            this._labelValueFatg.BackColor = System.Drawing.Color.White;
            this._labelValueFatg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelValueFatg, "_labelValueFatg");
            this._labelValueFatg.Name = "_labelValueFatg";
            // 
            // _labelValueFat
            // 
            this._labelValueFat.BackColor = System.Drawing.Color.White;
            this._labelValueFat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelValueFat, "_labelValueFat");
            this._labelValueFat.Name = "_labelValueFat";
            // 
            // _labelkJ1
            // 
            this._labelkJ1.BackColor = System.Drawing.Color.White;
            this._labelkJ1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelkJ1, "_labelkJ1");
            this._labelkJ1.Name = "_labelkJ1";
            // 
            // _labelkJ
            // 
            this._labelkJ.BackColor = System.Drawing.Color.White;
            this._labelkJ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelkJ, "_labelkJ");
            this._labelkJ.Name = "_labelkJ";
            // 
            // _labelPerG
            // 
            this._labelPerG.BackColor = System.Drawing.Color.White;
            this._labelPerG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelPerG, "_labelPerG");
            this._labelPerG.Name = "_labelPerG";
            // 
            // _labelPer
            // 
            this._labelPer.BackColor = System.Drawing.Color.White;
            this._labelPer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this._labelPer, "_labelPer");
            this._labelPer.Name = "_labelPer";
            // 
            // _labelNutritionFacts
            // 
            this._labelNutritionFacts.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this._labelNutritionFacts, "_labelNutritionFacts");
            this._labelNutritionFacts.ForeColor = System.Drawing.Color.Blue;
            this._labelNutritionFacts.Name = "_labelNutritionFacts";
            // 
            // _buttonInfoCalciumD
            // 
            this._buttonInfoCalciumD.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this._buttonInfoCalciumD, "_buttonInfoCalciumD");
            this._buttonInfoCalciumD.Name = "_buttonInfoCalciumD";
            this._buttonInfoCalciumD.UseVisualStyleBackColor = true;
            this._buttonInfoCalciumD.Click += new System.EventHandler(this._buttonInfoCalciumD_Click);
            // 
            // NutrientsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._panelNutrientsPer);
            this.Controls.Add(this._panelNutrients);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NutrientsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.NutrientsForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.NutrientsForm_Load);
            this.Shown += new System.EventHandler(this.NutrientsForm_Shown);
            this._panelNutrientsPer.ResumeLayout(false);
            this._panelNutrientsPer.PerformLayout();
            this._panelNutrients.ResumeLayout(false);
            this._panelNutrients.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel _panelNutrientsPer;
        private System.Windows.Forms.TextBox _textNutrientMain;
        private System.Windows.Forms.Label _labelIngredients;
        private System.Windows.Forms.Panel _panelNutrients;
        private System.Windows.Forms.Label _labelInfo;
        private System.Windows.Forms.Label _labelValueCarbo;
        private System.Windows.Forms.Label _labelValueCarbol;
        private System.Windows.Forms.Label _labelCal0;
        private System.Windows.Forms.Label _labelCal;
        private System.Windows.Forms.Label _labelVaSaltg;
        private System.Windows.Forms.Label _labelVaSalt;
        private System.Windows.Forms.Label _labelProtValueg;
        private System.Windows.Forms.Label _labelProt;
        private System.Windows.Forms.Label _labelFibValueg;
        private System.Windows.Forms.Label _labelFib;
        private System.Windows.Forms.Label _labelSugarValueg;
        private System.Windows.Forms.Label _labelSugar;
        private System.Windows.Forms.Label _labelVaCarbg;
        private System.Windows.Forms.Label _labelVaCarb;
        private System.Windows.Forms.Label _labelVaSatg;
        private System.Windows.Forms.Label _labelVaSat;
        private System.Windows.Forms.Label _labelValueFatg;
        private System.Windows.Forms.Label _labelValueFat;
        private System.Windows.Forms.Label _labelkJ1;
        private System.Windows.Forms.Label _labelkJ;
        private System.Windows.Forms.Label _labelPerG;
        private System.Windows.Forms.Label _labelPer;
        private System.Windows.Forms.Label _labelNutritionFacts;
        private System.Windows.Forms.Button _buttonChange;
        private System.Windows.Forms.Label _labelVaSodiummg;
        private System.Windows.Forms.Label _labelVaSodium;
        private System.Windows.Forms.CheckBox _checkBoxAddins;
        private System.Windows.Forms.Button _buttonInfo;
        private System.Windows.Forms.Label _labelCholesterolmg;
        private System.Windows.Forms.Label _labelCholesterol;
        private System.Windows.Forms.Label _labelFatTransg;
        private System.Windows.Forms.Label _labelFatTrans;
        private System.Windows.Forms.Label _labelExtra1;
        private System.Windows.Forms.Label _labelKaliummg;
        private System.Windows.Forms.Label _labelVaKalium;
        private System.Windows.Forms.Label _labelIronmg;
        private System.Windows.Forms.Label _labelVaIron;
        private System.Windows.Forms.Label _labelCalciummg;
        private System.Windows.Forms.Label _labelVaCalcium;
        private System.Windows.Forms.Label _labelVitDug;
        private System.Windows.Forms.Label _labelVaVitD;
        private System.Windows.Forms.Label _labelAddedSugarsValg;
        private System.Windows.Forms.Label _labelAddedSugars;
        private System.Windows.Forms.Label _labelPotasiump;
        private System.Windows.Forms.Label _labelIronp;
        private System.Windows.Forms.Label _labelCalciump;
        private System.Windows.Forms.Label _labelVitDp;
        private System.Windows.Forms.Label _labelSaltVp;
        private System.Windows.Forms.Label _labelProtVp;
        private System.Windows.Forms.Label _labelFibVp;
        private System.Windows.Forms.Label _labelSugarsVp;
        private System.Windows.Forms.Label _labelSugarVp;
        private System.Windows.Forms.Label _labelCarboVp;
        private System.Windows.Forms.Label _labelExtra2;
        private System.Windows.Forms.Label _labelVaSodiump;
        private System.Windows.Forms.Label _labelCholesterolp;
        private System.Windows.Forms.Label _labelExtra3;
        private System.Windows.Forms.Label _labelSatFatp;
        private System.Windows.Forms.Label _labelValueFatp;
        private System.Windows.Forms.Label _labelExtra4;
        private System.Windows.Forms.Label _labelExtra5;
        private System.Windows.Forms.Button _buttonInfoCalciumD;
    }
}
