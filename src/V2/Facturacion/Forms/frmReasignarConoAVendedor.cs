/*
 * Shows a branch's open cones and active sellers, lets the user tick cones and pick one seller,
 * then writes that seller onto each ticked cone's work order. The constructor builds the controls,
 * keeps the shared PostgreSQL connection and branch code, and loads both lists into the bound
 * dataset. The save button checks the input, looks up the seller record, and calls UpdateCono once
 * per ticked row inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

// Agregado DevArt

using Devart.Data;
using Devart.Data.PostgreSql;
using Galnelin.Core;
using Core.Clases.CajaDialogo;

namespace Galnelin.Bodega.V2.Facturacion.Forms
{
    public class frmReasignarConoAVendedor : Form
    {
        // Declaración de clases 

        PgSqlConnection psConnection;
        Galnelin.Core.Users_Login.UsersLogin UserActual;

        // Declaración de variables

        string sSucursal;

        // Controles

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinGrid.UltraGrid grDetalle;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Galnelin.Bodega.V2.Facturacion.DataSets.dsReasignacionConosVentas dsReasignacionConosVentas1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraButton cmdGuardar;
        private Infragistics.Win.UltraWinGrid.UltraCombo cbxVendedor;

        /// <summary>
        /// InitializeComponent must run first because it creates the dataset that CargarVendedores
        /// fills, and the fields must be set before loading because the queries read psConnection
        /// and sSucursal.
        /// </summary>
        public frmReasignarConoAVendedor(PgSqlConnection pConnection, Galnelin.Core.Users_Login.UsersLogin pUser, String pSucursal)
        {
            InitializeComponent();

            psConnection = pConnection;
            UserActual = pUser;
            sSucursal = pSucursal;
            CargarVendedores();
        }

        private void CargarVendedores()
        {
            try
            { 
                // The branch code is trimmed before it is sent, so padded codes still match.
                PgSqlCommand scQuery = new PgSqlCommand("select * from taller.ft_devuelve_vendedores_activos (:p_sucursal);", psConnection);

                scQuery.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = sSucursal.Trim();
                // Fills the vendedores table, which cbxVendedor shows by nombre and returns by
                // codigo.
                new PgSqlDataAdapter(scQuery).Fill(dsReasignacionConosVentas1.vendedores);

                PgSqlCommand scConos = new PgSqlCommand("select * from taller.ft_devuelve_conos_abiertos (:p_sucursal);", psConnection);
                scConos.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = sSucursal.Trim();
                // Fills the conos table, laid out in the grid's conos band with the editable
                // seleccionado check column.
                new PgSqlDataAdapter(scConos).Fill(dsReasignacionConosVentas1.conos);
            }

            catch (Exception)
            {
            }
        }

        private void cmdGuardar_Click(object sender, EventArgs e)
        {
            // A first pass only counts ticked rows, so nothing is written when none are ticked;
            // the cell text is parsed as a boolean ("True"/"False").
            int iCantidadSeleccionados = 0;

            foreach (UltraGridRow ugrFila in grDetalle.Rows)
            {
                if (Convert.ToBoolean(ugrFila.Cells["seleccionado"].Text))
                {
                    iCantidadSeleccionados++;
                }
            }

            if (iCantidadSeleccionados == 0)
            {
                 CajaDialogo.Error("¡Debe seleccionar al menos un cono para guardar!");
                return;
            }

            // Both are checked because typed text that matches no list entry leaves Value null.
            if (string.IsNullOrEmpty(cbxVendedor.Text) || cbxVendedor.Value == null)
            {
                 CajaDialogo.Error("¡Debe seleccionar el vendedor al cual se asignaran!");
                return;
            }

            Galnelin.Core.Vendedor vndVendedor = new Vendedor(ref psConnection);

            // The chosen code must load a seller record, and the code stored comes from that
            // record rather than from the combo.
            if (vndVendedor.RecuperarRegistro(cbxVendedor.Value.ToString().Trim()))
            {
                // All updates share one transaction, so if any cone fails, the earlier ones are
                // rolled back and the form stays open for another try.
                PgSqlTransaction trans = psConnection.BeginTransaction();
                try
                {
                    foreach (UltraGridRow ugrFila in grDetalle.Rows)
                    {
                        if (!Convert.ToBoolean(ugrFila.Cells["seleccionado"].Text))
                        {
                            continue;
                        }

                        UpdateCono(Convert.ToInt32(ugrFila.Cells["orden_trabajo_id"].Value), vndVendedor.CodigoVendedor.Trim());
                    }

                    trans.Commit();

                     CajaDialogo.Information("¡Cono(s) Reasignado(s) con exito!");
                    // Returns OK only after a successful commit, which tells the caller that
                    // assignments changed.
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
                catch (Exception ex)
                {
                    trans.Rollback();

                     CajaDialogo.Error("¡No se pudo reasignar la orden de trabajo!\n" + ex.Message);
                }
            }
            else
            {
                 CajaDialogo.Error("Seleccione un codigo de vendedor valido");
            }
        }

        /// <summary>
        /// Actualiza la orden de trabajo con su nuevo vendedor
        /// </summary>
        /// <param name="pOTID"></param>
        /// <param name="pNuevoVendedor"></param>
        private void UpdateCono(int pOTID, string pNuevoVendedor)
        {
            // Calls the database function for one work order; its returned value is ignored.
            PgSqlCommand pcQuery = new PgSqlCommand("select * from taller.ft_actualiza_nuevo_vendedor_ot (:pvendedorid, :pordentrabajoid);",psConnection);

            pcQuery.Parameters.Add("pvendedorid", PgSqlType.VarChar).Value = pNuevoVendedor.Trim();
            pcQuery.Parameters.Add("pordentrabajoid", PgSqlType.Int).Value = pOTID;

            pcQuery.ExecuteScalar();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid's columns other than the check column are read-only, and the
        /// combo binds to vendedores.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("conos", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("seleccionado");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cono");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("orden_trabajo_id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigo_vendedor");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("nombre_vendedor");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("vendedores", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("nombre");
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdGuardar = new Infragistics.Win.Misc.UltraButton();
            this.grDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsReasignacionConosVentas1 = new Galnelin.Bodega.V2.Facturacion.DataSets.dsReasignacionConosVentas();
            this.cbxVendedor = new Infragistics.Win.UltraWinGrid.UltraCombo();
            ((System.ComponentModel.ISupportInitialize)(this.grDetalle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsReasignacionConosVentas1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxVendedor)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(78, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(325, 21);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Seleccione los Conos que desea Reasignar";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel2.Location = new System.Drawing.Point(88, 274);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(70, 20);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Asignar a:";
            // 
            // cmdGuardar
            // 
            appearance1.Image = Resource1.disk;
            this.cmdGuardar.Appearance = appearance1;
            this.cmdGuardar.Location = new System.Drawing.Point(305, 267);
            this.cmdGuardar.Name = "cmdGuardar";
            this.cmdGuardar.Size = new System.Drawing.Size(130, 32);
            this.cmdGuardar.TabIndex = 4;
            this.cmdGuardar.Text = "Guardar Cambios";
            this.cmdGuardar.Click += new System.EventHandler(this.cmdGuardar_Click);
            // 
            // grDetalle
            // 
            this.grDetalle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grDetalle.DataMember = null;
            this.grDetalle.DataSource = this.dsReasignacionConosVentas1;
            this.grDetalle.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.Caption = "Seleccionado";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 28;
            ultraGridColumn2.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn2.Header.Caption = "Cono";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 47;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn3.Header.Caption = "# O/T";
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn3.Width = 115;
            ultraGridColumn4.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn4.Header.Caption = "Codigo Vendedor";
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Width = 96;
            ultraGridColumn5.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn5.Header.Caption = "Nombre";
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn5.Width = 157;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5});
            this.grDetalle.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.grDetalle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grDetalle.Location = new System.Drawing.Point(3, 38);
            this.grDetalle.Name = "grDetalle";
            this.grDetalle.Size = new System.Drawing.Size(464, 218);
            this.grDetalle.TabIndex = 0;
            // 
            // dsReasignacionConosVentas1
            // 
            this.dsReasignacionConosVentas1.DataSetName = "dsReasignacionConosVentas";
            this.dsReasignacionConosVentas1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // cbxVendedor
            // 
            this.cbxVendedor.CheckedListSettings.CheckStateMember = "";
            this.cbxVendedor.DataMember = "vendedores";
            this.cbxVendedor.DataSource = this.dsReasignacionConosVentas1;
            ultraGridColumn6.Header.VisiblePosition = 0;
            ultraGridColumn7.Header.VisiblePosition = 1;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn6,
            ultraGridColumn7});
            this.cbxVendedor.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cbxVendedor.DisplayMember = "nombre";
            this.cbxVendedor.Location = new System.Drawing.Point(152, 272);
            this.cbxVendedor.Name = "cbxVendedor";
            this.cbxVendedor.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cbxVendedor.Size = new System.Drawing.Size(138, 22);
            this.cbxVendedor.TabIndex = 5;
            this.cbxVendedor.ValueMember = "codigo";
            // 
            // frmReasignarConoAVendedor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 306);
            this.Controls.Add(this.cbxVendedor);
            this.Controls.Add(this.cmdGuardar);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.grDetalle);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReasignarConoAVendedor";
            this.Text = "Reasignar Conos";
            ((System.ComponentModel.ISupportInitialize)(this.grDetalle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsReasignacionConosVentas1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxVendedor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
