namespace IceCreamCalculator
{
    partial class ProdPanel
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip1;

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
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // toolTip1
            // 
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.ProdPanel_Popup);
            // 
            // ProdPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ProdPanel";
            this.Size = new System.Drawing.Size(119, 50);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProdPanel_Paint);
            this.MouseEnter += new System.EventHandler(this.ProdPanel_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.ProdPanel_MouseLeave);
            this.ResumeLayout(false);
        }
    }
}
