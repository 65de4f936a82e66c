/*
 * Shows four decimal amounts in a small dialog without letting the user change them. The
 * constructor stores the subtotal, discount, tax and total in fields, and the Load handler copies
 * them into read-only currency editors that format with the es-HN culture. The single button
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.Data.PostgreSql;
using Galnelin;


namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    /// <summary>
    /// Summary description for frmDatosReales.
    /// </summary>
    public class frmDatosReales : System.Windows.Forms.Form
    {
        private Infragistics.Win.Misc.UltraLabel lblSubTotal;
        private Infragistics.Win.Misc.UltraLabel lblDescuento;
        private Infragistics.Win.Misc.UltraLabel lblTotal;
        private Infragistics.Win.Misc.UltraLabel lblImpuesto;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtSubtotal;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtDescuento;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtImpuesto;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor txtTotal;


        /// <summary>
        /// Hold the constructor's amounts until Load, when the editors receive them.
        /// </summary>
        decimal st;
        decimal desc;
        decimal imp;
        decimal tot;
        private System.Windows.Forms.GroupBox gbxDatosReales;
        private Infragistics.Win.Misc.UltraButton cmdCerrar;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The caller must pass all four amounts here, because the form offers no other way to set
        /// them.
        /// </summary>
        public frmDatosReales(decimal subtotal, decimal descuento, decimal impuesto, decimal total)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            st = subtotal;
            desc = descuento;
            imp = impuesto;
            tot = total;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is true the call comes from Dispose(), so the designer's component
            // container is released. When it is false, only the base cleanup runs.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDatosReales));
            this.lblSubTotal = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescuento = new Infragistics.Win.Misc.UltraLabel();
            this.lblTotal = new Infragistics.Win.Misc.UltraLabel();
            this.lblImpuesto = new Infragistics.Win.Misc.UltraLabel();
            this.gbxDatosReales = new System.Windows.Forms.GroupBox();
            this.txtSubtotal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtDescuento = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtImpuesto = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtTotal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.gbxDatosReales.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubtotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSubTotal
            // 
            appearance6.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.lblSubTotal.Appearance = appearance6;
            this.lblSubTotal.Location = new System.Drawing.Point(4, 20);
            this.lblSubTotal.Name = "lblSubTotal";
            this.lblSubTotal.TabIndex = 0;
            this.lblSubTotal.Text = "Sub Total:";
            // 
            // lblDescuento
            // 
            appearance1.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.lblDescuento.Appearance = appearance1;
            this.lblDescuento.Location = new System.Drawing.Point(4, 48);
            this.lblDescuento.Name = "lblDescuento";
            this.lblDescuento.TabIndex = 1;
            this.lblDescuento.Text = "Descuento:";
            // 
            // lblTotal
            // 
            appearance2.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.lblTotal.Appearance = appearance2;
            this.lblTotal.Location = new System.Drawing.Point(4, 104);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.TabIndex = 3;
            this.lblTotal.Text = "Total:";
            // 
            // lblImpuesto
            // 
            appearance3.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.lblImpuesto.Appearance = appearance3;
            this.lblImpuesto.Location = new System.Drawing.Point(4, 76);
            this.lblImpuesto.Name = "lblImpuesto";
            this.lblImpuesto.TabIndex = 4;
            this.lblImpuesto.Text = "Impuesto:";
            // 
            // gbxDatosReales
            // 
            this.gbxDatosReales.Controls.Add(this.lblDescuento);
            this.gbxDatosReales.Controls.Add(this.txtDescuento);
            this.gbxDatosReales.Controls.Add(this.txtTotal);
            this.gbxDatosReales.Controls.Add(this.txtImpuesto);
            this.gbxDatosReales.Controls.Add(this.lblSubTotal);
            this.gbxDatosReales.Controls.Add(this.txtSubtotal);
            this.gbxDatosReales.Controls.Add(this.lblImpuesto);
            this.gbxDatosReales.Controls.Add(this.lblTotal);
            this.gbxDatosReales.Location = new System.Drawing.Point(4, 4);
            this.gbxDatosReales.Name = "gbxDatosReales";
            this.gbxDatosReales.Size = new System.Drawing.Size(224, 136);
            this.gbxDatosReales.TabIndex = 5;
            this.gbxDatosReales.TabStop = false;
            this.gbxDatosReales.Text = "Datos Reales";
            this.gbxDatosReales.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // txtSubtotal
            // 
            appearance4.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.txtSubtotal.Appearance = appearance4;
            this.txtSubtotal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtSubtotal.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtSubtotal.Location = new System.Drawing.Point(112, 24);
            this.txtSubtotal.Name = "txtSubtotal";
            this.txtSubtotal.ReadOnly = true;
            this.txtSubtotal.Size = new System.Drawing.Size(100, 21);
            this.txtSubtotal.TabIndex = 6;
            this.txtSubtotal.TabStop = false;
            // 
            // txtDescuento
            // 
            appearance5.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.txtDescuento.Appearance = appearance5;
            this.txtDescuento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtDescuento.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtDescuento.Location = new System.Drawing.Point(112, 52);
            this.txtDescuento.Name = "txtDescuento";
            this.txtDescuento.ReadOnly = true;
            this.txtDescuento.Size = new System.Drawing.Size(100, 21);
            this.txtDescuento.TabIndex = 7;
            this.txtDescuento.TabStop = false;
            // 
            // txtImpuesto
            // 
            appearance7.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.txtImpuesto.Appearance = appearance7;
            this.txtImpuesto.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtImpuesto.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtImpuesto.Location = new System.Drawing.Point(112, 80);
            this.txtImpuesto.Name = "txtImpuesto";
            this.txtImpuesto.ReadOnly = true;
            this.txtImpuesto.Size = new System.Drawing.Size(100, 21);
            this.txtImpuesto.TabIndex = 8;
            this.txtImpuesto.TabStop = false;
            // 
            // txtTotal
            // 
            appearance8.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            this.txtTotal.Appearance = appearance8;
            this.txtTotal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this.txtTotal.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtTotal.Location = new System.Drawing.Point(112, 108);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new System.Drawing.Size(100, 21);
            this.txtTotal.TabIndex = 9;
            this.txtTotal.TabStop = false;
            // 
            // cmdCerrar
            // 
            appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance9.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdCerrar.Appearance = appearance9;
            this.cmdCerrar.Location = new System.Drawing.Point(72, 144);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(75, 40);
            this.cmdCerrar.TabIndex = 6;
            this.cmdCerrar.Text = "Cerrar";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // frmDatosReales
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(232, 186);
            this.Controls.Add(this.cmdCerrar);
            this.Controls.Add(this.gbxDatosReales);
            this.Name = "frmDatosReales";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Datos Reales De la Factura Al Crédito";
            this.Load += new System.EventHandler(this.frmDatosReales_Load);
            this.gbxDatosReales.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSubtotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void groupBox1_Enter(object sender, System.EventArgs e)
        {

        }

        private void frmDatosReales_Load(object sender, System.EventArgs e)
        {
            // Each editor takes its value from the field of the same amount, for example 100.00
            // into txtSubtotal.
            txtDescuento.Value = this.desc;
            txtImpuesto.Value = this.imp;
            txtSubtotal.Value = this.st;
            txtTotal.Value = this.tot;

            // Focus goes to the button, because the editors are read-only and not tab stops.
            this.cmdCerrar.Focus();



        }

        private void cmdCerrar_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }


    }
}
