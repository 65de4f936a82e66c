/*
 * Small fixed dialog that reads one barcode and accepts the product only if its code appears in
 * the promotion's ListadoProductosEnPromocionPague_X_Lleve_Z. An accepted scan writes the code,
 * description, price "0" and type "P" into static fields of frmFacturacionExpocentro. It also
 * keeps the reader in LecturaProducto and sets DialogResult to OK, which closes the dialog. The
 * Salir button clears those static fields before closing. Activation and clicks keep focus on the
 * barcode box so scanner input always lands there.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using System.Windows.Forms;
using Core.BarcodeReader;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using Core.CalculadorPreciosExpocentro;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Core.Lealtad.Clases;
using Core.Lealtad.Operaciones;
using Core.Hacienda.Clases;
using ExtraFinanciamiento;
using Galnelin.Bodega.V2.Facturacion.DataSets;
using sistemafacturatron.funciones_biblioteca;
using SistemaLealtad.Clases;
using SistemaLealtad.Catalogo;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public class frmLeerProductoPromocionalExpocentro : System.Windows.Forms.Form
    {
        #region Inicializacion

        private PgSqlConnection psConnection;
        private Galnelin.Core.Tools.TipoFacturacion tFacturacion;
        private string sUser;
        private Promocion Promocion_;
        /// <summary>
        /// Set only after an accepted scan, so it stays null when the dialog is left any other way.
        /// </summary>
        public LectorCodigoBarra LecturaProducto;

        public frmLeerProductoPromocionalExpocentro(PgSqlConnection pscConnection, string User, Promocion pPromo)
        {
            InitializeComponent();
            txtCodigoBarra.Select();
            psConnection = pscConnection;
            // The billing type is fixed to Taller for this dialog, whatever the caller's type.
            tFacturacion = Galnelin.Core.Tools.TipoFacturacion.Taller;
            sUser = User;
            Promocion_ = pPromo;
        }

        private void frmLeerProductoPromocionalExpocentro_Load(object sender, System.EventArgs e)
        {

        }

        private void ultraLabel2_Click(object sender, System.EventArgs e)
        {

        }
        #endregion

        #region Metodos
        #endregion

        #region Eventos
        /// <summary>
        /// Resets the shared fields to empty strings so the caller finds no product from an earlier
        /// scan.
        /// </summary>
        private void cmdCerrar_Click(object sender, System.EventArgs e)
        {
            frmFacturacionExpocentro.codigoproducto = "";
            frmFacturacionExpocentro.descripcion = "";
            frmFacturacionExpocentro.precio = "";
            frmFacturacionExpocentro.tipo = "";
            this.Close();
        }
        private void txtCodigoBarra_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Enter with a non-empty box triggers a read. If Leer returns false nothing else
            // happens and the text stays in the box.
            if (e.KeyCode == Keys.Return && txtCodigoBarra.Text != "")
            {
                #region Lectura del producto

                LectorCodigoBarra cLectorCodigoBarra = new LectorCodigoBarra(psConnection, "04");
                if (cLectorCodigoBarra.Leer(txtCodigoBarra.Text))
                {
                    bool locontiene = false;
                    // Each listed entry is cast to string and compared with the scanned product
                    // code. One match is enough to accept.
                    foreach(var codigo in Promocion_.ListadoProductosEnPromocionPague_X_Lleve_Z)
                    {
                        if((string)codigo == cLectorCodigoBarra.DetallesLecturaActual.CodigoProducto)
                        {
                            locontiene = true;
                        }
                    }
                    if(locontiene)
                    {
                        frmFacturacionExpocentro.codigoproducto = cLectorCodigoBarra.DetallesLecturaActual.CodigoProducto;
                        frmFacturacionExpocentro.descripcion = cLectorCodigoBarra.DetallesLecturaActual.Descripcion;
                        // The promotional item is always passed at price "0" with type "P".
                        frmFacturacionExpocentro.precio = "0";
                        frmFacturacionExpocentro.tipo = "P";
                        this.LecturaProducto = cLectorCodigoBarra;
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Either button just closes the message; the box is then cleared and
                        // refocused for a new scan.
                        MessageBox.Show("El producto escaneado No esta en la Promoción para el Primer Articulo.", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);
                        txtCodigoBarra.Text = "";
                        txtCodigoBarra.Focus();
                    }



                }

                #endregion
            }
            // F12 or Escape closes without touching the static fields, unlike cmdCerrar.
            if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        private void frmLeerProductoPromocionalExpocentro_Activated(object sender, System.EventArgs e)
        {
            txtCodigoBarra.Focus();
        }

        private void frmLeerProductoPromocionalExpocentro_Click(object sender, System.EventArgs e)
        {
            txtCodigoBarra.Focus();
        }
        #endregion

        #region Limpieza de recursos

        //SE LIMPIAN LOS RECURSOS DEL FORMULARIO
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Generacion de componentes's

        private System.ComponentModel.IContainer components;

        #region Definiciones variables

        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodigoBarra;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private System.Windows.Forms.Button cmdCerrar;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Galnelin.Bodega.V2.Facturacion.DataSets.dsFacturacionExpocentro dsFacturacionExpocentro1;

        #endregion
        /// <summary>
        /// Designer layout: wires the barcode box's KeyDown, the Salir click, and the form's Load,
        /// Activated and Click events. The control box is turned off, so the form is left through
        /// the button, the F12/Escape keys or an accepted scan.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.txtCodigoBarra = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdCerrar = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.dsFacturacionExpocentro1 = new Galnelin.Bodega.V2.Facturacion.DataSets.dsFacturacionExpocentro();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoBarra)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFacturacionExpocentro1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtCodigoBarra
            // 
            this.txtCodigoBarra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCodigoBarra.Location = new System.Drawing.Point(165, 45);
            this.txtCodigoBarra.Name = "txtCodigoBarra";
            this.txtCodigoBarra.Size = new System.Drawing.Size(137, 24);
            this.txtCodigoBarra.TabIndex = 16;
            this.txtCodigoBarra.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigoBarra_KeyDown);
            // 
            // ultraLabel6
            // 
            appearance1.TextHAlignAsString = "Right";
            this.ultraLabel6.Appearance = appearance1;
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel6.Location = new System.Drawing.Point(20, 49);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(143, 17);
            this.ultraLabel6.TabIndex = 15;
            this.ultraLabel6.Text = "Leer Codigo de Barras:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(317, 27);
            this.ultraLabel1.TabIndex = 17;
            this.ultraLabel1.Text = "Escanear Producto Promocional";
            // 
            // cmdCerrar
            // 
            this.cmdCerrar.BackColor = System.Drawing.Color.LightPink;
            this.cmdCerrar.FlatAppearance.BorderColor = System.Drawing.Color.LightPink;
            this.cmdCerrar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdCerrar.Location = new System.Drawing.Point(91, 75);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(156, 43);
            this.cmdCerrar.TabIndex = 27;
            this.cmdCerrar.Text = "Salir (F12)";
            this.cmdCerrar.UseVisualStyleBackColor = false;
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // dsFacturacionExpocentro1
            // 
            this.dsFacturacionExpocentro1.DataSetName = "dsFacturacionExpocentro";
            this.dsFacturacionExpocentro1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // frmLeerProductoPromocionalExpocentro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(347, 126);
            this.ControlBox = false;
            this.Controls.Add(this.cmdCerrar);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.txtCodigoBarra);
            this.Controls.Add(this.ultraLabel6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmLeerProductoPromocionalExpocentro";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Producto Promocional";
            this.Load += new System.EventHandler(this.frmLeerProductoPromocionalExpocentro_Load);
            this.Activated += new System.EventHandler(this.frmLeerProductoPromocionalExpocentro_Activated);
            this.Click += new System.EventHandler(this.frmLeerProductoPromocionalExpocentro_Click);
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoBarra)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsFacturacionExpocentro1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
