namespace IceCreamCalculator
{
    partial class MouldScaleForm
    {
        private System.ComponentModel.IContainer? components = null;

        private TextBox _TextBoxMoulds;
        private Label _label1;
        private Label _label2;
        private TextBox _TextBoxCavitites;
        private Label _label3;
        private TextBox _TextBoxCavMoulds;
        private Label _label4;
        private TextBox _TextBoxWeight;
        private Label _label5;
        private Label _label6;
        private Label _label7;
        private TextBox _TextBoxNet;
        private Label _label8;
        private Label _label9;
        private TextBox _TextBoxLoss;
        private Label _label10;
        private Label _label11;
        private TextBox _TextBoxTotal;
        private Label _label12;
        private Label _label13;
        private TextBox _TextBoxScale;
        private Button _ButtonOK;
        private Button _ButtonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MouldScaleForm));
            _TextBoxMoulds = new TextBox();
            _label1 = new Label();
            _label2 = new Label();
            _TextBoxCavitites = new TextBox();
            _label3 = new Label();
            _TextBoxCavMoulds = new TextBox();
            _label4 = new Label();
            _TextBoxWeight = new TextBox();
            _label5 = new Label();
            _label6 = new Label();
            _label7 = new Label();
            _TextBoxNet = new TextBox();
            _label8 = new Label();
            _label9 = new Label();
            _TextBoxLoss = new TextBox();
            _label10 = new Label();
            _label11 = new Label();
            _TextBoxTotal = new TextBox();
            _label12 = new Label();
            _label13 = new Label();
            _TextBoxScale = new TextBox();
            _ButtonOK = new Button();
            _ButtonCancel = new Button();
            SuspendLayout();
            // 
            // _TextBoxMoulds
            // 
            resources.ApplyResources(_TextBoxMoulds, "_TextBoxMoulds");
            _TextBoxMoulds.Name = "_TextBoxMoulds";
            _TextBoxMoulds.TextChanged += _textBoxCavMoulds_TextChanged;
            _TextBoxMoulds.Validating += _TextBox_Validating;
            _TextBoxMoulds.Validated += _TextBoxMoulds_Validated;
            // 
            // _label1
            // 
            resources.ApplyResources(_label1, "_label1");
            _label1.Name = "_label1";
            // 
            // _label2
            // 
            resources.ApplyResources(_label2, "_label2");
            _label2.Name = "_label2";
            // 
            // _TextBoxCavitites
            // 
            resources.ApplyResources(_TextBoxCavitites, "_TextBoxCavitites");
            _TextBoxCavitites.Name = "_TextBoxCavitites";
            _TextBoxCavitites.Validating += _TextBox_Validating;
            _TextBoxCavitites.Validated += _TextBoxCavitites_Validated;
            // 
            // _label3
            // 
            resources.ApplyResources(_label3, "_label3");
            _label3.Name = "_label3";
            // 
            // _TextBoxCavMoulds
            // 
            resources.ApplyResources(_TextBoxCavMoulds, "_TextBoxCavMoulds");
            _TextBoxCavMoulds.Name = "_TextBoxCavMoulds";
            _TextBoxCavMoulds.Validating += _TextBox_Validating;
            _TextBoxCavMoulds.Validated += _TextBoxCavMoulds_Validating;
            // 
            // _label4
            // 
            resources.ApplyResources(_label4, "_label4");
            _label4.Name = "_label4";
            // 
            // _TextBoxWeight
            // 
            resources.ApplyResources(_TextBoxWeight, "_TextBoxWeight");
            _TextBoxWeight.Name = "_TextBoxWeight";
            _TextBoxWeight.Validating += _TextBox_Validating;
            _TextBoxWeight.Validated += _TextBoxWeight_Validating;
            // 
            // _label5
            // 
            resources.ApplyResources(_label5, "_label5");
            _label5.Name = "_label5";
            // 
            // _label6
            // 
            resources.ApplyResources(_label6, "_label6");
            _label6.Name = "_label6";
            // 
            // _label7
            // 
            resources.ApplyResources(_label7, "_label7");
            _label7.Name = "_label7";
            // 
            // _TextBoxNet
            // 
            resources.ApplyResources(_TextBoxNet, "_TextBoxNet");
            _TextBoxNet.Name = "_TextBoxNet";
            _TextBoxNet.Validating += _TextBox_Validating;
            _TextBoxNet.Validated += _TextBoxNet_Validating;
            // 
            // _label8
            // 
            resources.ApplyResources(_label8, "_label8");
            _label8.Name = "_label8";
            // 
            // _label9
            // 
            resources.ApplyResources(_label9, "_label9");
            _label9.Name = "_label9";
            // 
            // _TextBoxLoss
            // 
            resources.ApplyResources(_TextBoxLoss, "_TextBoxLoss");
            _TextBoxLoss.Name = "_TextBoxLoss";
            _TextBoxLoss.Validating += _TextBox_Validating;
            _TextBoxLoss.Validated += _TextBoxLoss_Validating;
            // 
            // _label10
            // 
            resources.ApplyResources(_label10, "_label10");
            _label10.Name = "_label10";
            // 
            // _label11
            // 
            resources.ApplyResources(_label11, "_label11");
            _label11.Name = "_label11";
            // 
            // _TextBoxTotal
            // 
            resources.ApplyResources(_TextBoxTotal, "_TextBoxTotal");
            _TextBoxTotal.Name = "_TextBoxTotal";
            _TextBoxTotal.Validating += _TextBox_Validating;
            _TextBoxTotal.Validated += _TextBoxTotal_Validating;
            // 
            // _label12
            // 
            resources.ApplyResources(_label12, "_label12");
            _label12.Name = "_label12";
            // 
            // _label13
            // 
            resources.ApplyResources(_label13, "_label13");
            _label13.Name = "_label13";
            // 
            // _TextBoxScale
            // 
            resources.ApplyResources(_TextBoxScale, "_TextBoxScale");
            _TextBoxScale.Name = "_TextBoxScale";
            _TextBoxScale.Validating += _TextBox_Validating;
            _TextBoxScale.Validated += _TextBoxScale_Validating;
            // 
            // _ButtonOK
            // 
            _ButtonOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(_ButtonOK, "_ButtonOK");
            _ButtonOK.Name = "_ButtonOK";
            _ButtonOK.UseVisualStyleBackColor = true;
            _ButtonOK.Click += _ButtonOK_Click;
            // 
            // _ButtonCancel
            // 
            _ButtonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(_ButtonCancel, "_ButtonCancel");
            _ButtonCancel.Name = "_ButtonCancel";
            _ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // MouldScaleForm
            // 
            AcceptButton = _ButtonOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _ButtonCancel;
            Controls.Add(_ButtonCancel);
            Controls.Add(_ButtonOK);
            Controls.Add(_label12);
            Controls.Add(_label13);
            Controls.Add(_TextBoxScale);
            Controls.Add(_label10);
            Controls.Add(_label11);
            Controls.Add(_TextBoxTotal);
            Controls.Add(_label8);
            Controls.Add(_label9);
            Controls.Add(_TextBoxLoss);
            Controls.Add(_label6);
            Controls.Add(_label7);
            Controls.Add(_TextBoxNet);
            Controls.Add(_label5);
            Controls.Add(_label4);
            Controls.Add(_TextBoxWeight);
            Controls.Add(_label3);
            Controls.Add(_TextBoxCavMoulds);
            Controls.Add(_label2);
            Controls.Add(_TextBoxCavitites);
            Controls.Add(_label1);
            Controls.Add(_TextBoxMoulds);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MouldScaleForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            HelpButtonClicked += MouldScaleForm_HelpButtonClicked;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
