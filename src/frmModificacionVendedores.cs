/*
 * Maintains seller records on a WinForms screen backed by PostgreSQL. A code is typed or picked
 * with F2, and leaving the code combo loads that record into the shared Vendedor object, which
 * switches the form to edit mode or add mode. Modify, add and disable each save the Vendedor
 * inside a transaction on the form's single connection. When an employee code is filled in, modify
 * and add also link that employee to the seller and post two requisition permission levels before
 * committing. The constructors must run first: they open or receive the connection, load the
 * branch and fill the lists the combos show.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Galnelin.Core;
using Galnelin.Reportes;
using Core.Clases.CajaDialogo;
using Devart.Data.PostgreSql;
using Facturacion;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinMaskedEdit;
using Planillass.Clases;
using Appearance = Infragistics.Win.Appearance;
using Base = Galnelin.Core.Base;

#endregion

namespace Galnelin.Bodega
{
    /// <summary>
    /// Summary description for frmModificacionVendedores.
    /// </summary>
    public class frmModificacionVendedores : Form
    {
        #region Declaración de cariables locales y globales.

        /// <summary>
        /// Controls laid out by InitializeComponent; fields for the controls added later sit in the
        /// second declaration region further down.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private UltraLabel ultraLabel4;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private UltraLabel ultraLabel5;
        /// <summary>
        /// Seller code combo, the entry point of the form: its Leave handler loads a seller and
        /// decides between edit and add mode, and its text is the key for every save.
        /// </summary>
        private UltraCombo cbxCodigo;
        private UltraCurrencyEditor txtSueldoBase;
        private UltraMaskedEdit txtIdentidad;
        private UltraTextEditor txtNombre;
        private UltraButton cmdCerrar;
        private UltraButton cmdCancelar;
        private UltraButton cmdModificar;
        private System.Windows.Forms.ImageList ilImagenes;
        private UltraLabel ultraLabel6;
        /// <summary>
        /// Read-only entry date shown for an existing seller; in add mode it is hidden and
        /// cbxFechaIngreso is shown for input instead.
        /// </summary>
        private UltraDateTimeEditor txtFechaIngreso;
        private IContainer components;
        private UltraButton cmdInhabilitar;
        private UltraButton cmdAdicionar;
        /// <summary>
        /// Editable entry date used only in add mode; cmdAdicionar casts its value to DateTime, so
        /// an empty picker raises an exception that the add handler's catch block reports.
        /// </summary>
        private UltraDateTimeEditor cbxFechaIngreso;
        private UltraGroupBox ultraGroupBox1;
        private UltraCheckEditor chkPermisoAutorizarRequisiciones;
        private UltraCheckEditor chkPermisoSolicitarRequisiciones;
        /// <summary>
        /// Read-only box, so an employee code normally arrives through the F2 employee search; an
        /// empty value means no employee is linked.
        /// </summary>
        private UltraTextEditor txtCodigoEmpleado;
        private UltraTextEditor txtNombreEmpleado;
        private UltraLabel ultraLabel7;
        private UltraLabel ultraLabel8;
        private UltraCheckEditor chkHabilitadoParaCallCenter;
        /// <summary>
        /// Single record object shared by the Leave, modify and disable handlers: Leave loads it,
        /// and the buttons then change and save that same loaded instance.
        /// </summary>
        private Vendedor vVendedor;
        /// <summary>
        /// The one connection all commands, adapters and transactions in this form run on; passed
        /// by ref into Vendedor.
        /// </summary>
        private PgSqlConnection pscConnection;
        /// <summary>
        /// Branch loaded once in the constructor from the branch code argument; its NumSucursal is
        /// used when saving and when opening the employee search.
        /// </summary>
        private Sucursal sSucursal;
        /// <summary>
        /// True only when the form opened its own connection from the pool, so Dispose knows
        /// whether it must give the connection back.
        /// </summary>
        private bool usaPool;

        #endregion

        /// <summary>
        /// Opens a pooled connection from a connection string, so this form owns the connection and
        /// Dispose returns it to the pool.
        /// </summary>
        public frmModificacionVendedores(string psConnectionString, string psSucursal)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //Abrimos la conexión a la base de datos.
            cpPool = ConnectionPool.InstanceOf(psConnectionString);
            // The connection must be open before Sucursal and Vendedor are built on it, because
            // both are created with pscConnection.
            pscConnection = cpPool.Open();
            usaPool = true;
            //==================
            sSucursal = new Sucursal(pscConnection);
            // Loads the branch record whose code was passed in; later steps read
            // sSucursal.NumSucursal from it.
            sSucursal.RecuperarRegistro(psSucursal);
            //Creamos un nuevo objeto de tipo vendedor.
            vVendedor = new Vendedor(ref pscConnection);
            //Creamos el formato de nuestro combo.
            cbxCodigo.DataSource = new DataSet("DatosVendedores");
            // Builds a local "Vendedores" table with code and name columns, which LlenarComboBox
            // fills by those column names.
            DataTable vDt = ((DataSet) cbxCodigo.DataSource).Tables.Add("Vendedores");
            vDt.Columns.Add("Código", typeof (String));
            vDt.Columns.Add("Nombre", typeof (String));
            // Replaces the designer binding with the local DataSet just built, so after this the
            // combo shows whatever LlenarComboBox put in "Vendedores".
            cbxCodigo.DataMember = "Vendedores";
            LlenarComboBox();
            // An empty branch is sent as NULL and true asks for the active-only list, matching the
            // checked default of chkMostrarInactivos.
            CargarComboVendedores("", true);
            CargarSucursales();
            // CargarComboCategorias has no try/catch, so a failing category query surfaces as an
            // exception from this constructor.
            CargarComboCategorias();
        }

        /// <summary>
        /// Borrows a connection the caller already opened; the form does not own it and leaves it
        /// open on Dispose.
        /// </summary>
        public frmModificacionVendedores(PgSqlConnection pConnection, string psSucursal)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //==================
            pscConnection = pConnection;
            // Marks the connection as borrowed so Dispose skips returning it to the pool.
            usaPool = false;
            //Creamos un nuevo objeto de tipo vendedor.
            sSucursal = new Sucursal(pscConnection);
            sSucursal.RecuperarRegistro(psSucursal);
            // Unlike the pooled constructor, this one keeps the designer binding of cbxCodigo to
            // dsMantenientoVendedoresMecanicos1.vendedores, which CargarComboVendedores fills.
            vVendedor = new Vendedor(ref pscConnection);

            //Llenamos el combo de vendedores.
            CargarComboVendedores("", true);
            //Llenamos el combo de sucursales.
            CargarSucursales();

            CargarComboCategorias();
        }

        /// <summary>
        /// Returns the pooled connection before the designer components are released; a borrowed
        /// connection is left to its owner.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (usaPool)
            {
                // Gives the connection back to the pool it came from and drops the reference so it
                // is not used after disposal.
                cpPool.Close(pscConnection);
                pscConnection = null;
            }
            // Only managed components are released when disposing is true, the usual Form dispose
            // pattern.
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
            Appearance appearance1 = new Appearance();
            ValueListItem valueListItem1 = new ValueListItem();
            ValueListItem valueListItem2 = new ValueListItem();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (frmModificacionVendedores));
            UltraGridBand ultraGridBand4 = new UltraGridBand("sucursal", -1);
            UltraGridColumn ultraGridColumn16 = new UltraGridColumn("codigo");
            UltraGridColumn ultraGridColumn17 = new UltraGridColumn("descripcion");
            UltraGridBand ultraGridBand5 = new UltraGridBand("vendedores", -1);
            UltraGridColumn ultraGridColumn18 = new UltraGridColumn("codigo");
            UltraGridColumn ultraGridColumn19 = new UltraGridColumn("nombre");
            UltraGridColumn ultraGridColumn20 = new UltraGridColumn("sucursal");
            UltraGridColumn ultraGridColumn21 = new UltraGridColumn("activo");
            Appearance appearance2 = new Appearance();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            Appearance appearance10 = new Appearance();
            Appearance appearance11 = new Appearance();
            Appearance appearance12 = new Appearance();
            UltraGridBand ultraGridBand6 = new UltraGridBand("dtCategoriaVendedores", -1);
            UltraGridColumn ultraGridColumn22 = new UltraGridColumn("descripcion");
            UltraGridColumn ultraGridColumn23 = new UltraGridColumn("id_categoria");
            Appearance appearance13 = new Appearance();
            Appearance appearance14 = new Appearance();
            Appearance appearance15 = new Appearance();
            Appearance appearance16 = new Appearance();
            Appearance appearance17 = new Appearance();
            Appearance appearance18 = new Appearance();
            Appearance appearance19 = new Appearance();
            Appearance appearance20 = new Appearance();
            Appearance appearance21 = new Appearance();
            Appearance appearance22 = new Appearance();
            Appearance appearance23 = new Appearance();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbCategoriaAsesor = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.dsCategoriasVendedores1 = new Galnelin.Bodega.DataSets.dsCategoriasVendedores();
            this.opVendedorActivo = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.chkMostrarInactivos = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cbxSucursal = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.dsMantenientoVendedoresMecanicos1 = new Galnelin.Bodega.DataSets.dsMantenientoVendedoresMecanicos();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.cbxCodigo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkHabilitadoParaCallCenter = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPermisoAutorizarRequisiciones = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkPermisoSolicitarRequisiciones = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtCodigoEmpleado = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtNombreEmpleado = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.cbxFechaIngreso = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.cmdAdicionar = new Infragistics.Win.Misc.UltraButton();
            this.ilImagenes = new System.Windows.Forms.ImageList();
            this.cmdInhabilitar = new Infragistics.Win.Misc.UltraButton();
            this.txtFechaIngreso = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.txtSueldoBase = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtIdentidad = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.txtNombre = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.cmdCerrar = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancelar = new Infragistics.Win.Misc.UltraButton();
            this.cmdModificar = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategoriaAsesor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCategoriasVendedores1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opVendedorActivo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMostrarInactivos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSucursal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMantenientoVendedoresMecanicos1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHabilitadoParaCallCenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPermisoAutorizarRequisiciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPermisoSolicitarRequisiciones)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoEmpleado)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreEmpleado)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaIngreso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSueldoBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.White;
            this.groupBox1.Controls.Add(this.cmbCategoriaAsesor);
            this.groupBox1.Controls.Add(this.opVendedorActivo);
            this.groupBox1.Controls.Add(this.ultraLabel10);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.chkMostrarInactivos);
            this.groupBox1.Controls.Add(this.cbxSucursal);
            this.groupBox1.Controls.Add(this.ultraLabel9);
            this.groupBox1.Controls.Add(this.cbxCodigo);
            this.groupBox1.Controls.Add(this.ultraGroupBox1);
            this.groupBox1.Controls.Add(this.cbxFechaIngreso);
            this.groupBox1.Controls.Add(this.cmdAdicionar);
            this.groupBox1.Controls.Add(this.cmdInhabilitar);
            this.groupBox1.Controls.Add(this.txtFechaIngreso);
            this.groupBox1.Controls.Add(this.ultraLabel6);
            this.groupBox1.Controls.Add(this.txtSueldoBase);
            this.groupBox1.Controls.Add(this.txtIdentidad);
            this.groupBox1.Controls.Add(this.txtNombre);
            this.groupBox1.Controls.Add(this.ultraLabel5);
            this.groupBox1.Controls.Add(this.cmdCerrar);
            this.groupBox1.Controls.Add(this.cmdCancelar);
            this.groupBox1.Controls.Add(this.cmdModificar);
            this.groupBox1.Controls.Add(this.ultraLabel4);
            this.groupBox1.Controls.Add(this.ultraLabel3);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(488, 401);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Datos del Vendedor";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // cmbCategoriaAsesor
            // 
            this.cmbCategoriaAsesor.CheckedListSettings.CheckStateMember = "";
            this.cmbCategoriaAsesor.DataMember = null;
            this.cmbCategoriaAsesor.DataSource = this.dsCategoriasVendedores1;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbCategoriaAsesor.DisplayLayout.Appearance = appearance20;
            ultraGridColumn22.Header.Caption = "CATEGORIA";
            ultraGridColumn22.Header.VisiblePosition = 0;
            ultraGridColumn23.Header.VisiblePosition = 1;
            ultraGridColumn23.Hidden = true;
            ultraGridBand6.Columns.AddRange(new object[] {
            ultraGridColumn22,
            ultraGridColumn23});
            this.cmbCategoriaAsesor.DisplayLayout.BandsSerializer.Add(ultraGridBand6);
            this.cmbCategoriaAsesor.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbCategoriaAsesor.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbCategoriaAsesor.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbCategoriaAsesor.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this.cmbCategoriaAsesor.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbCategoriaAsesor.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this.cmbCategoriaAsesor.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbCategoriaAsesor.DisplayLayout.MaxRowScrollRegions = 1;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbCategoriaAsesor.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Highlight;
            appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbCategoriaAsesor.DisplayLayout.Override.ActiveRowAppearance = appearance5;
            this.cmbCategoriaAsesor.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbCategoriaAsesor.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCategoriaAsesor.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbCategoriaAsesor.DisplayLayout.Override.CellAppearance = appearance7;
            this.cmbCategoriaAsesor.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbCategoriaAsesor.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbCategoriaAsesor.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.cmbCategoriaAsesor.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.cmbCategoriaAsesor.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbCategoriaAsesor.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.cmbCategoriaAsesor.DisplayLayout.Override.RowAppearance = appearance10;
            this.cmbCategoriaAsesor.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbCategoriaAsesor.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.cmbCategoriaAsesor.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbCategoriaAsesor.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbCategoriaAsesor.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbCategoriaAsesor.DisplayMember = "descripcion";
            this.cmbCategoriaAsesor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.cmbCategoriaAsesor.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbCategoriaAsesor.Location = new System.Drawing.Point(231, 153);
            this.cmbCategoriaAsesor.Name = "cmbCategoriaAsesor";
            this.cmbCategoriaAsesor.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cmbCategoriaAsesor.Size = new System.Drawing.Size(247, 27);
            this.cmbCategoriaAsesor.TabIndex = 41;
            this.cmbCategoriaAsesor.ValueMember = "id_categoria";
            // 
            // dsCategoriasVendedores1
            // 
            this.dsCategoriasVendedores1.DataSetName = "dsCategoriasVendedores";
            this.dsCategoriasVendedores1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // opVendedorActivo
            // 
            appearance12.FontData.SizeInPoints = 15F;
            this.opVendedorActivo.Appearance = appearance12;
            this.opVendedorActivo.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.opVendedorActivo.CheckedIndex = 0;
            valueListItem1.DataValue = true;
            valueListItem1.DisplayText = "Si";
            valueListItem2.DataValue = false;
            valueListItem2.DisplayText = "No";
            this.opVendedorActivo.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.opVendedorActivo.Location = new System.Drawing.Point(125, 153);
            this.opVendedorActivo.Name = "opVendedorActivo";
            this.opVendedorActivo.Size = new System.Drawing.Size(111, 37);
            this.opVendedorActivo.TabIndex = 40;
            this.opVendedorActivo.Text = "Si";
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(9, 161);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(96, 15);
            this.ultraLabel10.TabIndex = 39;
            this.ultraLabel10.Text = "¿Vendedor Activo?";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(423, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(55, 56);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // chkMostrarInactivos
            // 
            this.chkMostrarInactivos.Checked = true;
            this.chkMostrarInactivos.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMostrarInactivos.Location = new System.Drawing.Point(231, 30);
            this.chkMostrarInactivos.Name = "chkMostrarInactivos";
            this.chkMostrarInactivos.Size = new System.Drawing.Size(198, 20);
            this.chkMostrarInactivos.TabIndex = 38;
            this.chkMostrarInactivos.Text = "Solo Mostrar Vendedores Activos";
            this.chkMostrarInactivos.CheckedChanged += new System.EventHandler(this.chkMostrarInactivos_CheckedChanged);
            // 
            // cbxSucursal
            // 
            this.cbxSucursal.CheckedListSettings.CheckStateMember = "";
            this.cbxSucursal.DataMember = "sucursal";
            this.cbxSucursal.DataSource = this.dsMantenientoVendedoresMecanicos1;
            ultraGridColumn16.Header.VisiblePosition = 0;
            ultraGridColumn16.Width = 35;
            ultraGridColumn17.Header.VisiblePosition = 1;
            ultraGridColumn17.Width = 201;
            ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn16,
            ultraGridColumn17});
            ultraGridBand4.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cbxSucursal.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            this.cbxSucursal.DisplayMember = "codigo";
            this.cbxSucursal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.cbxSucursal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxSucursal.Location = new System.Drawing.Point(121, 121);
            this.cbxSucursal.Name = "cbxSucursal";
            this.cbxSucursal.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cbxSucursal.Size = new System.Drawing.Size(216, 23);
            this.cbxSucursal.TabIndex = 36;
            this.cbxSucursal.ValueMember = "codigo";
            // 
            // dsMantenientoVendedoresMecanicos1
            // 
            this.dsMantenientoVendedoresMecanicos1.DataSetName = "dsMantenientoVendedoresMecanicos";
            this.dsMantenientoVendedoresMecanicos1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(9, 125);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(46, 15);
            this.ultraLabel9.TabIndex = 37;
            this.ultraLabel9.Text = "Sucursal";
            // 
            // cbxCodigo
            // 
            this.cbxCodigo.CheckedListSettings.CheckStateMember = "";
            this.cbxCodigo.DataMember = "vendedores";
            this.cbxCodigo.DataSource = this.dsMantenientoVendedoresMecanicos1;
            ultraGridColumn18.Header.VisiblePosition = 0;
            ultraGridColumn18.Width = 47;
            ultraGridColumn19.Header.VisiblePosition = 1;
            ultraGridColumn19.Width = 234;
            ultraGridColumn20.Header.VisiblePosition = 2;
            ultraGridColumn20.Width = 27;
            ultraGridColumn21.Header.VisiblePosition = 3;
            ultraGridColumn21.Width = 39;
            ultraGridBand5.Columns.AddRange(new object[] {
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21});
            ultraGridBand5.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.cbxCodigo.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
            this.cbxCodigo.DisplayMember = "codigo";
            this.cbxCodigo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.cbxCodigo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxCodigo.Location = new System.Drawing.Point(121, 26);
            this.cbxCodigo.Name = "cbxCodigo";
            this.cbxCodigo.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cbxCodigo.Size = new System.Drawing.Size(104, 23);
            this.cbxCodigo.TabIndex = 0;
            this.cbxCodigo.ValueMember = "codigo";
            this.cbxCodigo.TextChanged += new System.EventHandler(this.cbxCodigo_TextChanged);
            this.cbxCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbxCodigo_KeyDown);
            this.cbxCodigo.Leave += new System.EventHandler(this.cbxCodigo_Leave);
            this.cbxCodigo.Validating += new System.ComponentModel.CancelEventHandler(this.cbxCodigo_Validating);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.chkHabilitadoParaCallCenter);
            this.ultraGroupBox1.Controls.Add(this.chkPermisoAutorizarRequisiciones);
            this.ultraGroupBox1.Controls.Add(this.chkPermisoSolicitarRequisiciones);
            this.ultraGroupBox1.Controls.Add(this.txtCodigoEmpleado);
            this.ultraGroupBox1.Controls.Add(this.txtNombreEmpleado);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox1.Location = new System.Drawing.Point(2, 196);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(476, 152);
            this.ultraGroupBox1.TabIndex = 35;
            this.ultraGroupBox1.Text = "Asociar este Vendedor con el Empleado:";
            // 
            // chkHabilitadoParaCallCenter
            // 
            this.chkHabilitadoParaCallCenter.Location = new System.Drawing.Point(122, 118);
            this.chkHabilitadoParaCallCenter.Name = "chkHabilitadoParaCallCenter";
            this.chkHabilitadoParaCallCenter.Size = new System.Drawing.Size(261, 20);
            this.chkHabilitadoParaCallCenter.TabIndex = 15;
            this.chkHabilitadoParaCallCenter.Text = "Habilitado para Ventas en Call Center";
            // 
            // chkPermisoAutorizarRequisiciones
            // 
            this.chkPermisoAutorizarRequisiciones.Location = new System.Drawing.Point(122, 96);
            this.chkPermisoAutorizarRequisiciones.Name = "chkPermisoAutorizarRequisiciones";
            this.chkPermisoAutorizarRequisiciones.Size = new System.Drawing.Size(263, 20);
            this.chkPermisoAutorizarRequisiciones.TabIndex = 13;
            this.chkPermisoAutorizarRequisiciones.Text = "Permiso de Autorizar Requisiciones.";
            // 
            // chkPermisoSolicitarRequisiciones
            // 
            this.chkPermisoSolicitarRequisiciones.Location = new System.Drawing.Point(122, 76);
            this.chkPermisoSolicitarRequisiciones.Name = "chkPermisoSolicitarRequisiciones";
            this.chkPermisoSolicitarRequisiciones.Size = new System.Drawing.Size(263, 20);
            this.chkPermisoSolicitarRequisiciones.TabIndex = 12;
            this.chkPermisoSolicitarRequisiciones.Text = "Permiso de Solicitar Requisiciones.";
            // 
            // txtCodigoEmpleado
            // 
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.ForeColor = System.Drawing.Color.Black;
            this.txtCodigoEmpleado.Appearance = appearance13;
            this.txtCodigoEmpleado.BackColor = System.Drawing.SystemColors.Window;
            this.txtCodigoEmpleado.Location = new System.Drawing.Point(124, 19);
            this.txtCodigoEmpleado.Name = "txtCodigoEmpleado";
            this.txtCodigoEmpleado.NullText = "(F2 para Buscar)";
            appearance14.ForeColor = System.Drawing.Color.Red;
            this.txtCodigoEmpleado.NullTextAppearance = appearance14;
            this.txtCodigoEmpleado.ReadOnly = true;
            this.txtCodigoEmpleado.Size = new System.Drawing.Size(120, 22);
            this.txtCodigoEmpleado.TabIndex = 11;
            this.txtCodigoEmpleado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCodigoEmpleado_KeyDown);
            this.txtCodigoEmpleado.Validating += new System.ComponentModel.CancelEventHandler(this.txtCodigoEmpleado_Validating);
            // 
            // txtNombreEmpleado
            // 
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            appearance15.ForeColor = System.Drawing.Color.Black;
            this.txtNombreEmpleado.Appearance = appearance15;
            this.txtNombreEmpleado.BackColor = System.Drawing.SystemColors.Window;
            this.txtNombreEmpleado.Location = new System.Drawing.Point(122, 48);
            this.txtNombreEmpleado.Name = "txtNombreEmpleado";
            this.txtNombreEmpleado.ReadOnly = true;
            this.txtNombreEmpleado.Size = new System.Drawing.Size(263, 22);
            this.txtNombreEmpleado.TabIndex = 10;
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(12, 52);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(51, 15);
            this.ultraLabel7.TabIndex = 8;
            this.ultraLabel7.Text = "Nombre :";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(11, 23);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(111, 15);
            this.ultraLabel8.TabIndex = 7;
            this.ultraLabel8.Text = "Código de Empleado:";
            // 
            // cbxFechaIngreso
            // 
            this.cbxFechaIngreso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.cbxFechaIngreso.FormatProvider = new CultureInfo("es-HN");
            this.cbxFechaIngreso.FormatString = "dd/MM/yyyy";
            this.cbxFechaIngreso.Location = new System.Drawing.Point(409, 125);
            this.cbxFechaIngreso.MaskInput = "dd/mm/yyyy";
            this.cbxFechaIngreso.Name = "cbxFechaIngreso";
            this.cbxFechaIngreso.Size = new System.Drawing.Size(69, 22);
            this.cbxFechaIngreso.TabIndex = 34;
            this.cbxFechaIngreso.Visible = false;
            // 
            // cmdAdicionar
            // 
            this.cmdAdicionar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance16.Image = 0;
            appearance16.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance16.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdAdicionar.Appearance = appearance16;
            this.cmdAdicionar.ImageList = this.ilImagenes;
            this.cmdAdicionar.Location = new System.Drawing.Point(95, 354);
            this.cmdAdicionar.Name = "cmdAdicionar";
            this.cmdAdicionar.Size = new System.Drawing.Size(96, 41);
            this.cmdAdicionar.TabIndex = 33;
            this.cmdAdicionar.Text = "Adicionar (F7)";
            this.cmdAdicionar.Click += new System.EventHandler(this.cmdAdicionar_Click);
            // 
            // ilImagenes
            // 
            this.ilImagenes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImagenes.ImageStream")));
            this.ilImagenes.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cmdInhabilitar
            // 
            this.cmdInhabilitar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance17.Image = 0;
            appearance17.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance17.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdInhabilitar.Appearance = appearance17;
            this.cmdInhabilitar.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdInhabilitar.ImageList = this.ilImagenes;
            this.cmdInhabilitar.Location = new System.Drawing.Point(-1, 354);
            this.cmdInhabilitar.Name = "cmdInhabilitar";
            this.cmdInhabilitar.Size = new System.Drawing.Size(96, 41);
            this.cmdInhabilitar.TabIndex = 32;
            this.cmdInhabilitar.Text = "Inhabilitar (F6)";
            this.cmdInhabilitar.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdInhabilitar.Click += new System.EventHandler(this.cmdInhabilitar_Click);
            // 
            // txtFechaIngreso
            // 
            appearance18.ForeColorDisabled = System.Drawing.Color.Black;
            this.txtFechaIngreso.Appearance = appearance18;
            this.txtFechaIngreso.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFechaIngreso.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Never;
            this.txtFechaIngreso.Enabled = false;
            this.txtFechaIngreso.FormatProvider = new CultureInfo("es-HN");
            this.txtFechaIngreso.FormatString = "dd/MM/yyyy hh:mm:ss tt";
            this.txtFechaIngreso.Location = new System.Drawing.Point(121, 90);
            this.txtFechaIngreso.MaskInput = "dd/mm/yyyy";
            this.txtFechaIngreso.Name = "txtFechaIngreso";
            this.txtFechaIngreso.Size = new System.Drawing.Size(216, 22);
            this.txtFechaIngreso.TabIndex = 31;
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(121, 12);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(62, 15);
            this.ultraLabel6.TabIndex = 16;
            this.ultraLabel6.Text = "Buscar (F2)";
            // 
            // txtSueldoBase
            // 
            this.txtSueldoBase.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSueldoBase.FormatString = "";
            this.txtSueldoBase.Location = new System.Drawing.Point(365, 98);
            this.txtSueldoBase.Name = "txtSueldoBase";
            this.txtSueldoBase.Size = new System.Drawing.Size(113, 22);
            this.txtSueldoBase.TabIndex = 4;
            this.txtSueldoBase.Visible = false;
            this.txtSueldoBase.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSueldoBase_KeyDown);
            // 
            // txtIdentidad
            // 
            this.txtIdentidad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIdentidad.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.UseSpecifiedMask;
            this.txtIdentidad.InputMask = "9999-9999-99999";
            this.txtIdentidad.Location = new System.Drawing.Point(365, 74);
            this.txtIdentidad.Name = "txtIdentidad";
            this.txtIdentidad.Size = new System.Drawing.Size(113, 21);
            this.txtIdentidad.TabIndex = 2;
            this.txtIdentidad.Text = "--";
            this.txtIdentidad.Visible = false;
            this.txtIdentidad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtIdentidad_KeyDown);
            // 
            // txtNombre
            // 
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            appearance19.ForeColor = System.Drawing.Color.Black;
            this.txtNombre.Appearance = appearance19;
            this.txtNombre.BackColor = System.Drawing.SystemColors.Window;
            this.txtNombre.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNombre.Location = new System.Drawing.Point(121, 56);
            this.txtNombre.Name = "txtNombre";
            this.txtNombre.Size = new System.Drawing.Size(216, 22);
            this.txtNombre.TabIndex = 1;
            this.txtNombre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNombre_KeyDown);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(345, 74);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(76, 15);
            this.ultraLabel5.TabIndex = 14;
            this.ultraLabel5.Text = "No. Identidad:";
            this.ultraLabel5.Visible = false;
            // 
            // cmdCerrar
            // 
            this.cmdCerrar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance21.Image = 1;
            appearance21.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance21.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCerrar.Appearance = appearance21;
            this.cmdCerrar.ImageList = this.ilImagenes;
            this.cmdCerrar.Location = new System.Drawing.Point(383, 354);
            this.cmdCerrar.Name = "cmdCerrar";
            this.cmdCerrar.Size = new System.Drawing.Size(96, 41);
            this.cmdCerrar.TabIndex = 7;
            this.cmdCerrar.Text = "Cerrar (F12)";
            this.cmdCerrar.Click += new System.EventHandler(this.cmdCerrar_Click);
            // 
            // cmdCancelar
            // 
            this.cmdCancelar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance22.Image = 2;
            appearance22.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance22.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCancelar.Appearance = appearance22;
            this.cmdCancelar.ImageList = this.ilImagenes;
            this.cmdCancelar.Location = new System.Drawing.Point(287, 354);
            this.cmdCancelar.Name = "cmdCancelar";
            this.cmdCancelar.Size = new System.Drawing.Size(96, 41);
            this.cmdCancelar.TabIndex = 6;
            this.cmdCancelar.Text = "Cancelar (F8)";
            this.cmdCancelar.Click += new System.EventHandler(this.cmdCancelar_Click);
            // 
            // cmdModificar
            // 
            this.cmdModificar.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            appearance23.Image = 0;
            appearance23.ImageHAlign = Infragistics.Win.HAlign.Right;
            appearance23.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdModificar.Appearance = appearance23;
            this.cmdModificar.ImageList = this.ilImagenes;
            this.cmdModificar.Location = new System.Drawing.Point(191, 354);
            this.cmdModificar.Name = "cmdModificar";
            this.cmdModificar.Size = new System.Drawing.Size(96, 41);
            this.cmdModificar.TabIndex = 5;
            this.cmdModificar.Text = "Modificar (F9)";
            this.cmdModificar.Click += new System.EventHandler(this.cmdModificar_Click);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(345, 104);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(69, 15);
            this.ultraLabel4.TabIndex = 6;
            this.ultraLabel4.Text = "Sueldo Base:";
            this.ultraLabel4.Visible = false;
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(9, 97);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(95, 15);
            this.ultraLabel3.TabIndex = 4;
            this.ultraLabel3.Text = "Fecha de Ingreso:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(9, 63);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(48, 15);
            this.ultraLabel2.TabIndex = 2;
            this.ultraLabel2.Text = "Nombre:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(9, 30);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(42, 15);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Código:";
            // 
            // frmModificacionVendedores
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(488, 401);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Name = "frmModificacionVendedores";
            this.Text = "Modificación de Vendedores";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmModificacionVendedores_Closing);
            this.Load += new System.EventHandler(this.frmModificacionVendedores_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmModificacionVendedores_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategoriaAsesor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCategoriasVendedores1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opVendedorActivo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMostrarInactivos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxSucursal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsMantenientoVendedoresMecanicos1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxCodigo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkHabilitadoParaCallCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPermisoAutorizarRequisiciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPermisoSolicitarRequisiciones)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCodigoEmpleado)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombreEmpleado)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxFechaIngreso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFechaIngreso)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSueldoBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNombre)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region Declaracion de variables locales.

        /// <summary>
        /// Pool the first constructor draws from; Dispose closes the connection through this same
        /// pool.
        /// </summary>
        private ConnectionPool cpPool;
        private UltraCombo cbxSucursal;
        private UltraLabel ultraLabel9;
        private UltraCheckEditor chkMostrarInactivos;
        private UltraOptionSet opVendedorActivo;
        private UltraLabel ultraLabel10;
        private UltraCombo cmbCategoriaAsesor;
        private DataSets.dsCategoriasVendedores dsCategoriasVendedores1;
        /// <summary>
        /// Typed DataSet holding the "vendedores" and "sucursal" tables that CargarComboVendedores
        /// and CargarSucursales fill and the combos display.
        /// </summary>
        private DataSets.dsMantenientoVendedoresMecanicos dsMantenientoVendedoresMecanicos1;

        #endregion

        #region Declaracion de propiedades.

        #region Connection

        /// <summary>
        /// Exposes the form's connection, whether pooled or borrowed, to callers.
        /// </summary>
        public PgSqlConnection Connection
        {
            get { return pscConnection; }
        }

        #endregion

        #endregion

        #region Eventos del formulario.

        /// <summary>
        /// Starts with every action button disabled; cbxCodigo_Leave enables the ones that fit once
        /// a code is entered.
        /// </summary>
        private void frmModificacionVendedores_Load(object sender, EventArgs e)
        {
            //Hacemos inválidos algunos botones.
            cmdModificar.Enabled = false;
            cmdInhabilitar.Enabled = false;
            cmdCancelar.Enabled = false;
            cmdAdicionar.Enabled = false;
        }

        private void frmModificacionVendedores_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// KeyPreview is on, so the form sees these function keys before the focused control does;
        /// each shortcut except F12 runs only while its button is enabled, so a key cannot start an
        /// action the current mode forbids.
        /// </summary>
        private void frmModificacionVendedores_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                // F2 searches sellers only when the code combo has focus; F2 inside the employee
                // code box is handled by txtCodigoEmpleado_KeyDown instead.
                if (cbxCodigo.Focused)
                {
                    // The search dialog is given the typed seller table to pick from.
                    var vBusqueda = new frmBusquedaCadena
                                    {
                                        Tabla =
                                            (DataTable)
                                            dsMantenientoVendedoresMecanicos1.vendedores
                                    };
                    vBusqueda.ShowDialog();
                    // The picked code is copied whatever way the dialog was closed; loading the
                    // record still waits for the combo's Leave event.
                    cbxCodigo.Value = vBusqueda.CodigoSeleccionado;
                }
            }
            else if (e.KeyCode == Keys.F9)
            {
                if (cmdModificar.Enabled)
                {
                    cmdModificar_Click(sender, e);
                }
            }
            else if (e.KeyCode == Keys.F8)
            {
                if (cmdCancelar.Enabled)
                {
                    cmdCancelar_Click(sender, e);
                }
            }
            else if (e.KeyCode == Keys.F12)
            {
                // Close is always allowed, with no enabled check.
                cmdCerrar_Click(sender, e);
            }
            else if (e.KeyCode == Keys.F6)
            {
                if (cmdInhabilitar.Enabled)
                {
                    cmdInhabilitar_Click(sender, e);
                }
            }
            else if (e.KeyCode == Keys.F7)
            {
                if (cmdAdicionar.Enabled)
                {
                    cmdAdicionar_Click(sender, e);
                }
            }
        }

        #endregion

        #region Botones de navegación y de operaciones.

        /// <summary>
        /// Saves changes to the loaded seller. The Vendedor object is saved first inside a new
        /// transaction; only if that succeeds are the employee link, the two permission levels and
        /// the category written. Then both the transaction and the object are committed, the list
        /// reloads and the form resets.
        /// </summary>
        private void cmdModificar_Click(object sender, EventArgs e)
        {
            //
            //Primero revisamos los datos del formulario.
            //
            if (
                (
                    cbxCodigo.Text.Trim() != ""
                )
                )
            {
                try
                {
                    //Asignamos los datos al objeto de la clase.
                    vVendedor.CodigoVendedor = cbxCodigo.Text;
                    vVendedor.Nombre = txtNombre.Text;
                    vVendedor.Sucursal = sSucursal.NumSucursal;
                    // The cast throws if the date box is empty, and the catch block below reports
                    // it.
                    vVendedor.FechaIngreso = (DateTime) txtFechaIngreso.Value;
                    vVendedor.Identidad = txtIdentidad.Text;
                    vVendedor.SueldoBase = txtSueldoBase.Value;
                    vVendedor.CodigoEmpleado = txtCodigoEmpleado.Text.Trim();
                    vVendedor.Es_Vendedor_virtual = chkHabilitadoParaCallCenter.Checked;
                    // Sucursal was set from the loaded branch two lines up; this later assignment
                    // replaces it, so the value saved comes from the branch combo text.
                    vVendedor.Sucursal = cbxSucursal.Text.Trim();
                    // The option set holds true for "Si" and false for "No", so the conversion
                    // yields the active flag directly.
                    vVendedor.Activo = Convert.ToBoolean(opVendedorActivo.Value);

                    //Hacemos la operación de modificación.
                    vVendedor.ModificarRegistro();
                    //Guardamos en la base de datos.
                    PgSqlTransaction vTransaccion = pscConnection.BeginTransaction();
                    // SalvarBaseDatos returning false leads to the rollback branch; an exception
                    // goes to the catch block instead.
                    if (vVendedor.SalvarBaseDatos(vTransaccion))
                    {

                        //Revisamos si se le dio autorización a este vendedor para autorizar y solicitar requisiciones.
                        if (txtCodigoEmpleado.Text.Trim() != "")
                        {
                            // Points the employee row at this seller code, so the employee and the
                            // seller refer to each other.
                            var vComando = new PgSqlCommand(@"update planilla.empleados 
                                           set codigovendedor = :codigovendedor
                                           where codigoempleado = :codigoempleado", pscConnection);

                            vComando.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = cbxCodigo.Text.Trim();
                            vComando.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value =
                                txtCodigoEmpleado.Text.Trim();
                            vComando.ExecuteNonQuery();

                            //Postear permiso de autorizar requisiciones.

                            var vPostearAutorizacion =
                                new PgSqlCommand(
                                    "select * from public.sp_postear_autorizacion_empleado ( :codigoempleado, :sucursal, :nivelautorizacion, :autorizado) ",
                                    pscConnection);
                            vPostearAutorizacion.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value =
                                txtCodigoEmpleado.Text.Trim();
                            vPostearAutorizacion.Parameters.Add("sucursal", PgSqlType.VarChar).Value =
                                cbxSucursal.Text.Trim();
                            // Level 1 is posted from the "authorize requisitions" box;
                            // cbxCodigo_Validating and txtCodigoEmpleado_Validating read level 1
                            // back into the same box.
                            vPostearAutorizacion.Parameters.Add("nivelautorizacion", PgSqlType.Int).Value = 1;
                            vPostearAutorizacion.Parameters.Add("autorizado", PgSqlType.Boolean).Value =
                                chkPermisoAutorizarRequisiciones.Checked;
                            vPostearAutorizacion.ExecuteNonQuery();

                            vPostearAutorizacion =
                                new PgSqlCommand(
                                    "select * from  public.sp_postear_autorizacion_empleado ( :codigoempleado, :sucursal, :nivelautorizacion, :autorizado) ",
                                    pscConnection);
                            vPostearAutorizacion.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value =
                                txtCodigoEmpleado.Text.Trim();
                            vPostearAutorizacion.Parameters.Add("sucursal", PgSqlType.VarChar).Value =
                                cbxSucursal.Text.Trim();
                            // Level 2 carries the "request requisitions" box, the same pairing the
                            // validation handlers use when reading permissions back.
                            vPostearAutorizacion.Parameters.Add("nivelautorizacion", PgSqlType.Int).Value = 2;
                            vPostearAutorizacion.Parameters.Add("autorizado", PgSqlType.Boolean).Value =
                                chkPermisoSolicitarRequisiciones.Checked;
                            vPostearAutorizacion.ExecuteNonQuery();

                            // funcion para actualizar el id_categoria en tabla vendedoresmecanicos

                            var vComandocat = new PgSqlCommand(@"SELECT * FROM planilla.ft_mant_actualiza_categoria_vendedor(:p_codigovendedor,
                                                                                                :p_categoria);", pscConnection);

                            vComandocat.Parameters.Add("p_codigovendedor", PgSqlType.VarChar).Value = cbxCodigo.Value;
                            // Sends the selected category id; this category update is done only on
                            // the path where an employee is linked.
                            vComandocat.Parameters.Add("p_categoria", PgSqlType.Int).Value = cmbCategoriaAsesor.Value;
                            vComandocat.ExecuteNonQuery();
                        }
                        else
                        {
                            // With no employee chosen, any employee that still points at this
                            // seller code has that link set to null.
                            var vComando = new PgSqlCommand(@"update planilla.empleados 
                                           set codigovendedor = null
                                           where codigovendedor = :codigovendedor", pscConnection);
                            vComando.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = cbxCodigo.Text.Trim();
                            vComando.ExecuteNonQuery();
                        }

                        //Hacemos el commit.
                        vTransaccion.Commit();
                        // Commits the object's own pending state after the database commit, so the
                        // form and the Vendedor stay in step.
                        vVendedor.Commit();
                        CajaDialogo.Information("Vendedor Modificado Satisfactoriamente");
                        //Llenamos el combo.
                        CargarComboVendedores("", chkMostrarInactivos.Checked);
                        //Esto hace el cambio de fila.
                        cmdCancelar_Click(sender, e);
                    }
                    else
                    {
                        //Hacemos el rollback.
                        vTransaccion.Rollback();
                        // Undoes the object's pending changes to match the database rollback.
                        vVendedor.Rollback();
                        MessageBox.Show("No se pudo modificar el registro en la base de datos.", "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Rolls back on the connection itself, since the exception may come before or
                    // after the transaction object was created.
                    pscConnection.Rollback();
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Resets every input to its blank default and returns to the mode where only a code can be
        /// entered: action buttons disabled, the read-only date shown and the add-mode date picker
        /// hidden.
        /// </summary>
        private void cmdCancelar_Click(object sender, EventArgs e)
        {
            cbxCodigo.Text = "";
            txtNombre.Text = "";
            txtIdentidad.Text = "";
            txtFechaIngreso.Value = DateTime.Now;
            txtSueldoBase.Value = 0.00m;
            txtCodigoEmpleado.Text = "";
            txtNombreEmpleado.Text = "";
            chkHabilitadoParaCallCenter.Checked = false;
            chkPermisoAutorizarRequisiciones.Checked = chkPermisoSolicitarRequisiciones.Checked = false;
            // The active option goes back to "Si", the same default the designer sets.
            opVendedorActivo.Value = true;
            cbxSucursal.Text = "";
            // The date was set to now a few lines up; this later assignment leaves it empty.
            txtFechaIngreso.Value = null;
            cmdModificar.Enabled = false;
            cmdInhabilitar.Enabled = false;
            cmdCancelar.Enabled = false;
            txtFechaIngreso.Visible = true;
            cmdAdicionar.Enabled = false;
            cbxFechaIngreso.Visible = false;
            // Focus goes back to the code combo so the next Leave from it loads a seller.
            cbxCodigo.Focus();
        }

        private void cmdCerrar_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Métodos.

        /// <summary>
        /// Fills the local "Vendedores" table behind cbxCodigo from the seller-loading database
        /// function, passing the branch combo value and the active-only flag.
        /// </summary>
        private void LlenarComboBox()
        {
            var vComando =
                new PgSqlCommand("select * from public.ft_carga_vendedores_mant_de_vendedores(:p_sucursal, :p_mostrar_activos);",
                                 pscConnection);
            vComando.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = cbxSucursal.Value;
            vComando.Parameters.Add("p_mostrar_activos", PgSqlType.Boolean).Value = chkMostrarInactivos.Checked;

            var vDataTable = (DataTable) ((DataSet) cbxCodigo.DataSource).Tables["Vendedores"];
            // Clearing first means repeated calls replace the rows instead of adding duplicates.
            vDataTable.Clear();

            try
            {
                PgSqlDataReader vRegistro = vComando.ExecuteReader();

                while (vRegistro.Read())
                {
                    DataRow vFila = vDataTable.NewRow();
                    // Codes are trimmed before storing so they match the trimmed text the handlers
                    // compare and send; names are kept as read.
                    vFila["Código"] = vRegistro.GetString(0).Trim();
                    vFila["Nombre"] = vRegistro.GetString(1);
                    vDataTable.Rows.Add(vFila);
                }
                vRegistro.Close();
            }
            catch (Exception Ex)
            {
                // On an error the table keeps whatever rows were read before the failure.
                MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Refills the typed "vendedores" table from the same database function as LlenarComboBox,
        /// here through a data adapter. Every caller in this form passes an empty branch, which
        /// becomes NULL below.
        /// </summary>
        private void CargarComboVendedores(string pSucursal, bool pSoloMostrarActivos)
        {
            try
            {
                // Clears before Fill so each reload replaces the list instead of appending to it.
                dsMantenientoVendedoresMecanicos1.vendedores.Clear();
                var vComando = new PgSqlCommand("select * from public.ft_carga_vendedores_mant_de_vendedores (:p_sucursal, :p_mostrar_activos);", pscConnection);

                if (string.IsNullOrEmpty(pSucursal))
                {
                    // An empty or null branch is sent as SQL NULL rather than an empty string.
                    vComando.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = DBNull.Value;
                }
                else
                {
                    vComando.Parameters.Add("p_sucursal", PgSqlType.VarChar).Value = pSucursal;
                }
                // Follows chkMostrarInactivos, whose caption says checked means only active
                // sellers.
                vComando.Parameters.Add("p_mostrar_activos", PgSqlType.Boolean).Value = pSoloMostrarActivos;
                var vAdaptador = new PgSqlDataAdapter(vComando);
                vAdaptador.Fill(dsMantenientoVendedoresMecanicos1.vendedores);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("¡No se pudo cargar los datos de los vendedores!\n" + Ex.Message, "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Loads the seller categories that cmbCategoriaAsesor shows by "descripcion" and stores as
        /// "id_categoria"; it is not wrapped in try/catch, so a failure reaches the caller.
        /// </summary>
        public void CargarComboCategorias()
        {
            var vComando =
                new PgSqlCommand("SELECT * FROM planilla.ft_view_categorias_vendedores();",
                                 pscConnection);
            dsCategoriasVendedores1.dtCategoriaVendedores.Clear();
            var vAdaptador = new PgSqlDataAdapter(vComando);
            vAdaptador.Fill(dsCategoriasVendedores1.dtCategoriaVendedores);
        }

        /// <summary>
        /// Fills the "sucursal" table that cbxSucursal shows; both its display value and stored
        /// value are the branch "codigo".
        /// </summary>
        void CargarSucursales()
        {
            try
            {
                dsMantenientoVendedoresMecanicos1.sucursal.Clear();
                var vComando = new PgSqlDataAdapter("select * from public.ft_cargar_sucursales_mant_vendedores_mecanicos()",
                                                    pscConnection);
                vComando.Fill(dsMantenientoVendedoresMecanicos1.sucursal);
            }
            catch (Exception Ex)
            {
                MessageBox.Show("¡No se pudo cargar los datos de los vendedores!\n" + Ex.Message, "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
            }
        }

        #endregion

        #region Eventos de controles

        /// <summary>
        /// Leaving the code combo decides the mode: a code found in the database fills the form
        /// from the Vendedor and enables modify, disable and cancel; an unknown code clears the
        /// fields and enables add with the editable date picker. An empty code does nothing.
        /// </summary>
        private void cbxCodigo_Leave(object sender, EventArgs e)
        {
            if (cbxCodigo.Text.Trim() != "")
            {
                try
                {
                    // RecuperarRegistro loads into the shared vVendedor, so modify and disable
                    // later act on exactly this record.
                    if (vVendedor.RecuperarRegistro(cbxCodigo.Text.Trim()))
                    {
                        txtNombre.Text = vVendedor.Nombre;
                        txtIdentidad.Text = vVendedor.Identidad;

                        txtFechaIngreso.Value = vVendedor.FechaIngreso;
                        txtSueldoBase.Value = vVendedor.SueldoBase;
                        txtCodigoEmpleado.Value = vVendedor.CodigoEmpleado;
                        chkHabilitadoParaCallCenter.Checked = vVendedor.Es_Vendedor_virtual;
                        cbxSucursal.Value = vVendedor.Sucursal;
                        opVendedorActivo.Value = vVendedor.Activo;
                        // The stored category id selects the matching row through the combo's
                        // ValueMember.
                        cmbCategoriaAsesor.Value = vVendedor.IdCategoria;

                        cmdModificar.Enabled = true;
                        cmdInhabilitar.Enabled = true;
                        cmdCancelar.Enabled = true;
                        // Add stays off while an existing seller is shown, so the same code cannot
                        // be added twice from here.
                        cmdAdicionar.Enabled = false;

                        txtFechaIngreso.Visible = true;
                        cbxFechaIngreso.Visible = false;
                    }
                    else
                    {
                        cmdModificar.Enabled = false;
                        // An unknown code is treated as a new seller: add is enabled and modify
                        // and disable are not.
                        cmdAdicionar.Enabled = true;
                        cmdInhabilitar.Enabled = false;
                        txtFechaIngreso.Text = "";
                        txtIdentidad.Text = "";
                        txtNombre.Text = "";
                        txtSueldoBase.Value = 0.00m;
                        txtCodigoEmpleado.Text = "";

                        // Swaps the read-only date box for the editable picker, which cmdAdicionar
                        // reads.
                        txtFechaIngreso.Visible = false;
                        cbxFechaIngreso.Visible = true;
                    }
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        private void cbxCodigo_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Enter moves focus through the fields in order: code, name, identity, base pay, then
        /// employee code.
        /// </summary>
        private void cbxCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                txtNombre.Focus();
            }
        }

        private void txtNombre_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                txtIdentidad.Focus();
            }
        }

        private void txtIdentidad_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                txtSueldoBase.Focus();
            }
        }

        private void txtSueldoBase_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                txtCodigoEmpleado.Focus();
            }
        }

        #endregion

        private void groupBox1_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disables the seller loaded by the last Leave, after a Yes/No confirmation, and saves
        /// that change in a transaction the same way modify does; no employee or permission rows
        /// are touched.
        /// </summary>
        private void cmdInhabilitar_Click(object sender, EventArgs e)
        {
            if (cbxCodigo.Text.Trim() != "")
            {
                if (
                    MessageBox.Show("¿Está seguro que desea inhabilitar el registro?", "Inhabilitación de Registro",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Marks the in-memory record first; nothing reaches the database until
                    // SalvarBaseDatos below.
                    vVendedor.InhabilitarRegistro();
                    try
                    {
                        PgSqlTransaction vTransaccion = pscConnection.BeginTransaction();

                        if (vVendedor.SalvarBaseDatos(vTransaccion))
                        {
                            //Hacemos el commit.
                            vTransaccion.Commit();
                            vVendedor.Commit();
                            CajaDialogo.Information("Vendedor Modificado Satisfactoriamente");
                            //Llenamos el combo.
                            CargarComboVendedores("", chkMostrarInactivos.Checked);
                            //Esto hace el cambio de fila.
                            cmdCancelar_Click(sender, e);
                        }
                        else
                        {
                            //Hacemos el rollback.
                            vTransaccion.Rollback();
                            vVendedor.Rollback();
                            MessageBox.Show("No se pudo inhabilitar el registro en la base de datos.", "Error",
                                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    catch (Exception Ex)
                    {
                        MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // Rolls back on the connection, since the failure may happen before or
                        // after the transaction was started.
                        pscConnection.Rollback();
                    }
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Creates a new seller from the form. If an employee code is given, that employee must
        /// exist or nothing is saved. The seller is saved in a transaction, then the employee link
        /// and the two permission levels are written the same way as in modify, and both the
        /// transaction and the object are committed.
        /// </summary>
        private void cmdAdicionar_Click(object sender, EventArgs e)
        {
            //Primero revisamos los datos del formulario.
            if (cbxCodigo.Text.Trim() != "")
            {
                if (txtCodigoEmpleado.Text.Trim() != "")
                {
                    // revisar si el empleado existe, si ahcemos validación desde aqui,  dejamos en la tabla el campo codigoempleado sin llave primaria a empleado
                    var vCargarEmpleado = new Empleado(pscConnection);
                    vCargarEmpleado.CargarDatosEmpleado(txtCodigoEmpleado.Text.Trim());
                    // An employee code with no matching employee stops the add before any database
                    // write.
                    if (!vCargarEmpleado.Recuperado)
                    {
                        CajaDialogo.Error("El codigo de empleado que usted ingreso no es válido");
                        return;
                    }
                }

                // A fresh local Vendedor, separate from the shared field, so an add never changes
                // the record loaded for edit mode.
                var vVendedor = new Vendedor(ref pscConnection);
                //Creamos el objeto de la clase.
                try
                {
                    //Asignamos los datos al objeto.
                    vVendedor.AgregarRegistro(cbxCodigo.Text, txtNombre.Text, sSucursal.NumSucursal,
                                              (DateTime) cbxFechaIngreso.Value, txtIdentidad.Text, txtSueldoBase.Value,
                                              txtCodigoEmpleado.Text.Trim(), chkHabilitadoParaCallCenter.Checked);
                    //Modificar desde la ventana
                    vVendedor.CodigoEmpleado = txtCodigoEmpleado.Text.Trim();
                    // Like modify, the branch saved is the branch combo text, which replaces the
                    // number passed to AgregarRegistro.
                    vVendedor.Sucursal = cbxSucursal.Text.Trim();

                    //Salvamos a la base de datos.
                    PgSqlTransaction vTransaccion = pscConnection.BeginTransaction();
                    if (vVendedor.SalvarBaseDatos(vTransaccion))
                    {

                        //Revisamos si se le dio autorización a este vendedor para autorizar y solicitar requisiciones.
                        if (txtCodigoEmpleado.Text.Trim() != "")
                        {
                            var vComando = new PgSqlCommand(@"update planilla.empleados 
                                           set codigovendedor = :codigovendedor
                                           where codigoempleado = :codigoempleado", pscConnection);

                            vComando.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = cbxCodigo.Text.Trim();
                            vComando.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value =
                                txtCodigoEmpleado.Text.Trim();
                            vComando.ExecuteNonQuery();

                            //Postear permiso de autorizar requisiciones.

                            var vPostearAutorizacion =
                                new PgSqlCommand(
                                    "select * from public.sp_postear_autorizacion_empleado ( :codigoempleado, :sucursal, :nivelautorizacion, :autorizado) ",
                                    pscConnection);
                            vPostearAutorizacion.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value =
                                txtCodigoEmpleado.Text.Trim();
                            vPostearAutorizacion.Parameters.Add("sucursal", PgSqlType.VarChar).Value =
                                cbxSucursal.Text.Trim();
                            // Same level mapping as modify: 1 from the authorize box, 2 from the
                            // request box.
                            vPostearAutorizacion.Parameters.Add("nivelautorizacion", PgSqlType.Int).Value = 1;
                            vPostearAutorizacion.Parameters.Add("autorizado", PgSqlType.Boolean).Value =
                                chkPermisoAutorizarRequisiciones.Checked;
                            vPostearAutorizacion.ExecuteNonQuery();

                            vPostearAutorizacion =
                                new PgSqlCommand(
                                    "select * from  public.sp_postear_autorizacion_empleado ( :codigoempleado, :sucursal, :nivelautorizacion, :autorizado) ",
                                    pscConnection);
                            vPostearAutorizacion.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value =
                                txtCodigoEmpleado.Text.Trim();
                            vPostearAutorizacion.Parameters.Add("sucursal", PgSqlType.VarChar).Value =
                                cbxSucursal.Text.Trim();
                            vPostearAutorizacion.Parameters.Add("nivelautorizacion", PgSqlType.Int).Value = 2;
                            vPostearAutorizacion.Parameters.Add("autorizado", PgSqlType.Boolean).Value =
                                chkPermisoSolicitarRequisiciones.Checked;
                            vPostearAutorizacion.ExecuteNonQuery();
                        }
                        else
                        {
                            // Without an employee, any employee already pointing at this new
                            // seller code is unlinked.
                            var vComando = new PgSqlCommand(@"update planilla.empleados 
                                           set codigovendedor = null
                                           where codigovendedor = :codigovendedor", pscConnection);
                            vComando.Parameters.Add("codigovendedor", PgSqlType.VarChar).Value = cbxCodigo.Text.Trim();
                            vComando.ExecuteNonQuery();
                        }
                        //Hacemos el commit.
                        vTransaccion.Commit();
                        vVendedor.Commit();
                        CajaDialogo.Information("Vendedor Registrado Satisfactoriamente");
                        CargarComboVendedores("", chkMostrarInactivos.Checked);
                        // Reloads the list so the new code appears, then resets the form.
                        cmdCancelar_Click(sender, e);
                    }
                    else
                    {
                        //Hacemos el rollback.
                        vTransaccion.Rollback();
                        vVendedor.Rollback();
                        MessageBox.Show("No se pudo salvar el registro en la base de datos.", "Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    pscConnection.Rollback();
                }
            }
            else
            {
                MessageBox.Show("Error: Falta ingresar algunos datos requeridos por el sistema.", "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// F2 opens the employee search for this branch and copies the code only when the dialog
        /// returns OK; Enter moves to modify if it is enabled, otherwise to add.
        /// </summary>
        private void txtCodigoEmpleado_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                var vContrataciones =
                    new frmConsultaEmpleados(pscConnection, sSucursal.NumSucursal, "01");
                if (vContrataciones.ShowDialog(this) == DialogResult.OK)
                {
                    txtCodigoEmpleado.Text = vContrataciones.sCodigoEmpleado;
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                if (cmdModificar.Enabled)
                {
                    cmdModificar.Focus();
                }
                else if (cmdAdicionar.Enabled)
                {
                    cmdAdicionar.Focus();
                }
            }
        }

        /// <summary>
        /// When an employee code is set, loads that employee, copies the name into both name boxes
        /// and rebuilds the two permission boxes from the current authorizations for the branch in
        /// cbxSucursal. The branch must therefore be chosen before this runs.
        /// </summary>
        private void txtCodigoEmpleado_Validating(object sender, CancelEventArgs e)
        {
            if (txtCodigoEmpleado.Value != null && txtCodigoEmpleado.Value != DBNull.Value)
            {
                Empleado vEmpleado = new Empleado(pscConnection);

                vEmpleado.CargarDatosEmpleado(txtCodigoEmpleado.Value.ToString().Trim());
                if (vEmpleado.Recuperado)
                {
                    txtNombreEmpleado.Value = vEmpleado.Primernombre + " " + vEmpleado.Primerapellido;
                    // The seller name is overwritten with the employee's first name and first
                    // surname.
                    txtNombre.Value = txtNombreEmpleado.Value;

                    //Revisamos sino existe autorización para vendedores.
                    var vComando =
                        new PgSqlCommand(@"select distinct nivelautorizacion,
                                           username,
                                           current_date as hoy,
                                           aut.fechainicioautorizacion,
	                                       aut.fechacaducidadautorizacion 
                                    from public.autorizaciones_sistema aut
                                    where aut.username = :codigoempleado and
	                                      aut.sucursal = :sucursal and
                                          (nivelautorizacion = 1 or nivelautorizacion = 2 )
                                    order by aut.nivelautorizacion",
                                         pscConnection);
                    vComando.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value =
                        txtCodigoEmpleado.Value.ToString().Trim();
                    vComando.Parameters.Add("sucursal", PgSqlType.VarChar).Value = cbxSucursal.Text.Trim();
                    PgSqlDataReader vRegistro = vComando.ExecuteReader();
                    // Both boxes are cleared before reading, so a level with no row, or with a row
                    // outside its validity period, ends unchecked.
                    chkPermisoAutorizarRequisiciones.Checked = false;
                    chkPermisoSolicitarRequisiciones.Checked = false;
                    while (vRegistro.Read())
                    {
                        switch (vRegistro.GetInt32(0))
                        {
                            case 1:
                                // revisar si la vigencia es valida y la fecha de caducidad es
                                if (vRegistro.GetDateTime(2) >= vRegistro.GetDateTime(3))
                                {
                                    if (vRegistro.IsDBNull(4) || vRegistro.GetDateTime(2) <= vRegistro.GetDateTime(4))
                                    {
                                        chkPermisoAutorizarRequisiciones.Checked = true;
                                    }
                                }
                                break;

                            case 2:
                                // revisar si la vigencia es valida y la fecha de caducidad es
                                if (vRegistro.GetDateTime(2) >= vRegistro.GetDateTime(3))
                                {
                                    if (vRegistro.IsDBNull(4) || vRegistro.GetDateTime(2) <= vRegistro.GetDateTime(4))
                                    {
                                        chkPermisoSolicitarRequisiciones.Checked = true;
                                    }
                                }
                                break;
                        }
                    }
                    // The reader is closed so the shared connection can run the next command.
                    vRegistro.Close();
                }
            }
        }

        /// <summary>
        /// When the seller code is non-empty, loads the employee from the employee code box and
        /// rebuilds its name and permission boxes with the same validity rule as
        /// txtCodigoEmpleado_Validating. If no employee is found, both employee boxes are cleared.
        /// </summary>
        private void cbxCodigo_Validating(object sender, CancelEventArgs e)
        {
            if (cbxCodigo.Text.Trim() != "")
            {
                Empleado vEmpleado = new Empleado(pscConnection);
                vEmpleado.CargarDatosEmpleado(txtCodigoEmpleado.Text.ToString().Trim());
                if (vEmpleado.Recuperado)
                {
                    txtNombreEmpleado.Value = vEmpleado.Primernombre + " " + vEmpleado.Primerapellido;

                    //Revisamos sino existe autorización para vendedores.
                    var vComando =
                        new PgSqlCommand(@"select distinct nivelautorizacion,
                                           username,
                                           current_date as hoy,
                                           aut.fechainicioautorizacion,
	                                       aut.fechacaducidadautorizacion 
                                    from public.autorizaciones_sistema aut
                                    where aut.username = :codigoempleado and
	                                      aut.sucursal = :sucursal and
                                          (nivelautorizacion = 1 or nivelautorizacion = 2 )
                                    order by aut.nivelautorizacion",
                                         pscConnection);
                    vComando.Parameters.Add("codigoempleado", PgSqlType.VarChar).Value =
                        txtCodigoEmpleado.Value.ToString().Trim();
                    vComando.Parameters.Add("sucursal", PgSqlType.VarChar).Value = cbxSucursal.Text.Trim();
                    PgSqlDataReader vRegistro = vComando.ExecuteReader();
                    // Both permission boxes are reset before the rows are read, so only levels
                    // valid today end up checked.
                    chkPermisoAutorizarRequisiciones.Checked = false;
                    chkPermisoSolicitarRequisiciones.Checked = false;
                    while (vRegistro.Read())
                    {
                        switch (vRegistro.GetInt32(0))
                        {
                            case 1:
                                // revisar si la vigencia es valida y la fecha de caducidad es
                                if (vRegistro.GetDateTime(2) >= vRegistro.GetDateTime(3))
                                {
                                    if (vRegistro.IsDBNull(4) || vRegistro.GetDateTime(2) <= vRegistro.GetDateTime(4))
                                    {
                                        chkPermisoAutorizarRequisiciones.Checked = true;
                                    }
                                }
                                break;

                            case 2:
                                // revisar si la vigencia es valida y la fecha de caducidad es
                                if (vRegistro.GetDateTime(2) >= vRegistro.GetDateTime(3))
                                {
                                    if (vRegistro.IsDBNull(4) || vRegistro.GetDateTime(2) <= vRegistro.GetDateTime(4))
                                    {
                                        chkPermisoSolicitarRequisiciones.Checked = true;
                                    }
                                }
                                break;
                        }
                    }
                    vRegistro.Close();
                }
                else
                {
                    // An employee code that loads nothing is blanked, so the next save treats the
                    // seller as having no linked employee.
                    txtCodigoEmpleado.Value = "";
                    txtNombreEmpleado.Value = "";
                }
            }
        }

        /// <summary>
        /// Toggling the filter reloads the seller list at once, with no branch filter.
        /// </summary>
        private void chkMostrarInactivos_CheckedChanged(object sender, EventArgs e)
        {
            CargarComboVendedores("", chkMostrarInactivos.Checked);
        }
    }
}
