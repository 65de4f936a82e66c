namespace Galnelin.Bodega.ModuloMecanicos
{
    partial class frmMantenimientoMecanicosTipoCliente
    {
        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // frmMantenimientoMecanicosTipoCliente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 411);
            this.Name = "frmMantenimientoMecanicosTipoCliente";
            this.Text = "frmMantenimientoMecanicosTipoCliente";
            this.ResumeLayout(false);
        }
    }
}
