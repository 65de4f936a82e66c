using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;



using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using System.Globalization;

using System.Data.SqlClient;

using System.Drawing.Printing;

using Common;

using Infragistics.Win.UltraWinGrid.ExcelExport;

using Newtonsoft.Json;
using System.Collections.Generic;
using Galnelin.Bodega.V2.Facturacion.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Camera;

namespace Galnelin.Bodega.V2.Facturacion.Components
{
    public partial class cDetalleFactura : System.Windows.Forms.UserControl
    {
        #region Inicio declaracion

        /// <summary>
        /// Builds the invoice grid bound to dsCotizacion1's cotizacionesdetalle table, committing
        /// on each cell change. The decimal bits {10000,0,0,131072} mean 10000 at scale 2, so
        /// txtDescuentoHidden starts at 100.00.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("cotizacionesdetalle", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numerotransaccion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numerocotizacion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("sucursal");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("codigoproducto", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Disabled, false);
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cantidad");
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descuento");
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("precioventa");
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("subtotal");
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("descripcion");
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("inventario");
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn70 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipoprecioacordado");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn71 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("permitir_cambio_precio");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn72 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("permitir_cambio_descuento");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn78 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("unidadventa");
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn79 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("porcentaje_descuento_obligatorio");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn80 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("objeto_promocion");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn81 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("celda_padre");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn83 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("fila_padre_detalle");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn85 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("es_producto_promocional");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn82 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("objeto_detalle_promo");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn89 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("costo_producto_especial");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn73 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("filaid");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("comboid", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn75 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("spromoid", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("promo_lote_id", 2);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn86 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("contiene_promo_excluyente", 3);
            this.pBottom = new System.Windows.Forms.Panel();
            this.txtDescuento = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtDescuentoHidden = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtTotalHidden = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtImpuestoHidden = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtSubtotalHidden = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtSubTotal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.txtTotal = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.txtImpuesto = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.pFill = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ColorPrecioDetalle = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.grdDetalle = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCotizacion1 = new Galnelin.Bodega.V2.Facturacion.Forms.dsCotizacion();
            this.ColorPrecioMayorista = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ColorPrecioFlota = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.pBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuentoHidden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalHidden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuestoHidden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubtotalHidden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).BeginInit();
            this.pFill.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ColorPrecioDetalle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColorPrecioMayorista)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColorPrecioFlota)).BeginInit();
            this.SuspendLayout();
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.txtDescuento);
            this.pBottom.Controls.Add(this.txtDescuentoHidden);
            this.pBottom.Controls.Add(this.txtTotalHidden);
            this.pBottom.Controls.Add(this.txtImpuestoHidden);
            this.pBottom.Controls.Add(this.txtSubtotalHidden);
            this.pBottom.Controls.Add(this.txtSubTotal);
            this.pBottom.Controls.Add(this.ultraLabel2);
            this.pBottom.Controls.Add(this.ultraLabel6);
            this.pBottom.Controls.Add(this.ultraLabel1);
            this.pBottom.Controls.Add(this.txtTotal);
            this.pBottom.Controls.Add(this.txtImpuesto);
            this.pBottom.Controls.Add(this.ultraLabel3);
            this.pBottom.Controls.Add(this.ultraLabel4);
            this.pBottom.Controls.Add(this.ultraLabel5);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 156);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(810, 56);
            this.pBottom.TabIndex = 0;
            // 
            // txtDescuento
            // 
            appearance90.FontData.BoldAsString = "True";
            this.txtDescuento.Appearance = appearance90;
            this.txtDescuento.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtDescuento.Location = new System.Drawing.Point(271, 29);
            this.txtDescuento.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDescuento.Name = "txtDescuento";
            this.txtDescuento.ReadOnly = true;
            this.txtDescuento.Size = new System.Drawing.Size(114, 22);
            this.txtDescuento.TabIndex = 13;
            this.txtDescuento.TabStop = false;
            // 
            // txtDescuentoHidden
            // 
            appearance113.FontData.BoldAsString = "True";
            this.txtDescuentoHidden.Appearance = appearance113;
            this.txtDescuentoHidden.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtDescuentoHidden.Location = new System.Drawing.Point(271, 29);
            this.txtDescuentoHidden.Name = "txtDescuentoHidden";
            this.txtDescuentoHidden.ReadOnly = true;
            this.txtDescuentoHidden.Size = new System.Drawing.Size(114, 22);
            this.txtDescuentoHidden.TabIndex = 18;
            this.txtDescuentoHidden.TabStop = false;
            this.txtDescuentoHidden.Value = new decimal(new int[] {
            10000,
            0,
            0,
            131072});
            this.txtDescuentoHidden.Visible = false;
            // 
            // txtTotalHidden
            // 
            appearance32.FontData.BoldAsString = "True";
            this.txtTotalHidden.ButtonAppearance = appearance32;
            this.txtTotalHidden.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtTotalHidden.Location = new System.Drawing.Point(655, 29);
            this.txtTotalHidden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtTotalHidden.Name = "txtTotalHidden";
            this.txtTotalHidden.ReadOnly = true;
            this.txtTotalHidden.Size = new System.Drawing.Size(128, 22);
            this.txtTotalHidden.TabIndex = 21;
            this.txtTotalHidden.TabStop = false;
            this.txtTotalHidden.Visible = false;
            this.txtTotalHidden.ValueChanged += new System.EventHandler(this.txtTotalHidden_ValueChanged);
            // 
            // txtImpuestoHidden
            // 
            appearance33.FontData.BoldAsString = "True";
            this.txtImpuestoHidden.ButtonAppearance = appearance33;
            this.txtImpuestoHidden.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtImpuestoHidden.Location = new System.Drawing.Point(474, 29);
            this.txtImpuestoHidden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtImpuestoHidden.Name = "txtImpuestoHidden";
            this.txtImpuestoHidden.ReadOnly = true;
            this.txtImpuestoHidden.Size = new System.Drawing.Size(112, 22);
            this.txtImpuestoHidden.TabIndex = 20;
            this.txtImpuestoHidden.TabStop = false;
            this.txtImpuestoHidden.Visible = false;
            // 
            // txtSubtotalHidden
            // 
            appearance34.FontData.BoldAsString = "True";
            this.txtSubtotalHidden.ButtonAppearance = appearance34;
            this.txtSubtotalHidden.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtSubtotalHidden.Location = new System.Drawing.Point(70, 30);
            this.txtSubtotalHidden.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtSubtotalHidden.Name = "txtSubtotalHidden";
            this.txtSubtotalHidden.ReadOnly = true;
            this.txtSubtotalHidden.Size = new System.Drawing.Size(112, 22);
            this.txtSubtotalHidden.TabIndex = 19;
            this.txtSubtotalHidden.TabStop = false;
            this.txtSubtotalHidden.Visible = false;
            this.txtSubtotalHidden.ValueChanged += new System.EventHandler(this.txtSubtotalHidden_ValueChanged);
            this.txtSubtotalHidden.Validating += new System.ComponentModel.CancelEventHandler(this.txtSubtotalHidden_Validating);
            // 
            // txtSubTotal
            // 
            appearance35.FontData.BoldAsString = "True";
            this.txtSubTotal.Appearance = appearance35;
            this.txtSubTotal.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtSubTotal.Location = new System.Drawing.Point(70, 30);
            this.txtSubTotal.Name = "txtSubTotal";
            this.txtSubTotal.ReadOnly = true;
            this.txtSubTotal.Size = new System.Drawing.Size(112, 22);
            this.txtSubTotal.TabIndex = 11;
            this.txtSubTotal.TabStop = false;
            this.txtSubTotal.ValueChanged += new System.EventHandler(this.txtSubTotal_ValueChanged);
            // 
            // ultraLabel2
            // 
            appearance36.FontData.BoldAsString = "True";
            appearance36.TextHAlignAsString = "Right";
            appearance36.TextVAlignAsString = "Middle";
            this.ultraLabel2.Appearance = appearance36;
            this.ultraLabel2.Location = new System.Drawing.Point(-20, 30);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(84, 24);
            this.ultraLabel2.TabIndex = 10;
            this.ultraLabel2.Text = "Sub Total:";
            // 
            // ultraLabel6
            // 
            appearance37.TextHAlignAsString = "Center";
            this.ultraLabel6.Appearance = appearance37;
            this.ultraLabel6.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Etched;
            this.ultraLabel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraLabel6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel6.Location = new System.Drawing.Point(0, 54);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(810, 2);
            this.ultraLabel6.TabIndex = 9;
            // 
            // ultraLabel1
            // 
            appearance91.BackColor = System.Drawing.Color.White;
            appearance91.BackColor2 = System.Drawing.Color.White;
            appearance91.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance91.FontData.UnderlineAsString = "False";
            appearance91.ForeColor = System.Drawing.Color.Blue;
            appearance91.TextHAlignAsString = "Center";
            appearance91.TextVAlignAsString = "Middle";
            this.ultraLabel1.Appearance = appearance91;
            this.ultraLabel1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Etched;
            this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(810, 28);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Clic aqui para calcular en cuotas - Opción de Pago Extrafinanciamiento ]";
            this.ultraLabel1.Click += new System.EventHandler(this.ultraLabel1_Click);
            this.ultraLabel1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ultraLabel1_KeyDown);
            // 
            // txtTotal
            // 
            appearance92.FontData.BoldAsString = "True";
            appearance92.FontData.SizeInPoints = 9F;
            this.txtTotal.Appearance = appearance92;
            this.txtTotal.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtTotal.Location = new System.Drawing.Point(655, 29);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new System.Drawing.Size(128, 23);
            this.txtTotal.TabIndex = 17;
            this.txtTotal.TabStop = false;
            // 
            // txtImpuesto
            // 
            appearance99.FontData.BoldAsString = "True";
            this.txtImpuesto.Appearance = appearance99;
            this.txtImpuesto.FormatProvider = new System.Globalization.CultureInfo("es-HN");
            this.txtImpuesto.Location = new System.Drawing.Point(474, 29);
            this.txtImpuesto.Name = "txtImpuesto";
            this.txtImpuesto.ReadOnly = true;
            this.txtImpuesto.Size = new System.Drawing.Size(112, 22);
            this.txtImpuesto.TabIndex = 15;
            this.txtImpuesto.TabStop = false;
            // 
            // ultraLabel3
            // 
            appearance100.FontData.BoldAsString = "True";
            appearance100.TextHAlignAsString = "Right";
            appearance100.TextVAlignAsString = "Middle";
            this.ultraLabel3.Appearance = appearance100;
            this.ultraLabel3.Location = new System.Drawing.Point(188, 30);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(77, 24);
            this.ultraLabel3.TabIndex = 12;
            this.ultraLabel3.Text = "Descuento:";
            // 
            // ultraLabel4
            // 
            appearance101.FontData.BoldAsString = "True";
            appearance101.TextHAlignAsString = "Right";
            appearance101.TextVAlignAsString = "Middle";
            this.ultraLabel4.Appearance = appearance101;
            this.ultraLabel4.Location = new System.Drawing.Point(391, 30);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(77, 24);
            this.ultraLabel4.TabIndex = 14;
            this.ultraLabel4.Text = "Impuesto:";
            // 
            // ultraLabel5
            // 
            appearance2.FontData.BoldAsString = "True";
            appearance2.FontData.SizeInPoints = 9F;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabel5.Appearance = appearance2;
            this.ultraLabel5.Location = new System.Drawing.Point(601, 31);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(51, 24);
            this.ultraLabel5.TabIndex = 16;
            this.ultraLabel5.Text = "Total:";
            // 
            // pFill
            // 
            this.pFill.Controls.Add(this.groupBox1);
            this.pFill.Controls.Add(this.grdDetalle);
            this.pFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pFill.Location = new System.Drawing.Point(0, 0);
            this.pFill.Name = "pFill";
            this.pFill.Size = new System.Drawing.Size(810, 156);
            this.pFill.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.ColorPrecioDetalle);
            this.groupBox1.Controls.Add(this.ultraLabel8);
            this.groupBox1.Controls.Add(this.ultraLabel9);
            this.groupBox1.Location = new System.Drawing.Point(551, 91);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(234, 44);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tipo de Precio Acordado con el Cliente";
            this.groupBox1.Visible = false;
            // 
            // ColorPrecioDetalle
            // 
            this.ColorPrecioDetalle.Color = System.Drawing.Color.DarkSeaGreen;
            this.ColorPrecioDetalle.Location = new System.Drawing.Point(50, 17);
            this.ColorPrecioDetalle.Name = "ColorPrecioDetalle";
            this.ColorPrecioDetalle.ReadOnly = true;
            this.ColorPrecioDetalle.Size = new System.Drawing.Size(25, 22);
            this.ColorPrecioDetalle.TabIndex = 5;
            this.ColorPrecioDetalle.Text = "DarkSeaGreen";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(9, 24);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(72, 15);
            this.ultraLabel8.TabIndex = 2;
            this.ultraLabel8.Text = "Detalle:";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.Location = new System.Drawing.Point(83, 24);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(72, 15);
            this.ultraLabel9.TabIndex = 3;
            this.ultraLabel9.Text = "Flota:";
            // 
            // grdDetalle
            // 
            this.grdDetalle.DataMember = "cotizacionesdetalle";
            this.grdDetalle.DataSource = this.dsCotizacion1;
            this.grdDetalle.DisplayLayout.AddNewBox.Prompt = "Add ...";
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.White;
            this.grdDetalle.DisplayLayout.Appearance = appearance3;
            ultraGridColumn33.Header.VisiblePosition = 0;
            ultraGridColumn33.Hidden = true;
            ultraGridColumn34.Header.VisiblePosition = 1;
            ultraGridColumn34.Hidden = true;
            ultraGridColumn34.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn34.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn34.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn34.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn35.Header.VisiblePosition = 2;
            ultraGridColumn35.Hidden = true;
            ultraGridColumn35.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumn35.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn35.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn35.RowLayoutColumnInfo.SpanY = 2;
            appearance23.TextVAlignAsString = "Middle";
            ultraGridColumn40.CellAppearance = appearance23;
            ultraGridColumn40.Header.Caption = "Código";
            ultraGridColumn40.Header.VisiblePosition = 3;
            ultraGridColumn40.RowLayoutColumnInfo.OriginX = 0;
            ultraGridColumn40.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn40.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(122, 22);
            ultraGridColumn40.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn40.RowLayoutColumnInfo.SpanY = 2;
            appearance24.TextHAlignAsString = "Right";
            appearance24.TextVAlignAsString = "Middle";
            ultraGridColumn41.CellAppearance = appearance24;
            ultraGridColumn41.Format = "#,##0";
            ultraGridColumn41.Header.Caption = "Cantidad";
            ultraGridColumn41.Header.VisiblePosition = 4;
            ultraGridColumn41.RowLayoutColumnInfo.OriginX = 4;
            ultraGridColumn41.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn41.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(50, 22);
            ultraGridColumn41.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn41.RowLayoutColumnInfo.SpanY = 2;
            appearance25.TextHAlignAsString = "Right";
            appearance25.TextVAlignAsString = "Middle";
            ultraGridColumn42.CellAppearance = appearance25;
            ultraGridColumn42.Format = "#,##0.00";
            ultraGridColumn42.Header.Caption = "Desc";
            ultraGridColumn42.Header.VisiblePosition = 6;
            ultraGridColumn42.RowLayoutColumnInfo.OriginX = 10;
            ultraGridColumn42.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn42.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(68, 22);
            ultraGridColumn42.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn42.RowLayoutColumnInfo.SpanY = 2;
            appearance26.TextHAlignAsString = "Right";
            appearance26.TextVAlignAsString = "Middle";
            ultraGridColumn43.CellAppearance = appearance26;
            ultraGridColumn43.Format = "#,##0.00";
            ultraGridColumn43.Header.Caption = "Precio";
            ultraGridColumn43.Header.VisiblePosition = 5;
            ultraGridColumn43.RowLayoutColumnInfo.OriginX = 8;
            ultraGridColumn43.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn43.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(83, 22);
            ultraGridColumn43.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn43.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn36.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance27.TextHAlignAsString = "Right";
            appearance27.TextVAlignAsString = "Middle";
            ultraGridColumn36.CellAppearance = appearance27;
            ultraGridColumn36.Format = "#,##0.00";
            ultraGridColumn36.Header.Caption = "Sub Total";
            ultraGridColumn36.Header.VisiblePosition = 7;
            ultraGridColumn36.RowLayoutColumnInfo.OriginX = 12;
            ultraGridColumn36.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn36.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(82, 22);
            ultraGridColumn36.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn36.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn37.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance28.TextVAlignAsString = "Middle";
            ultraGridColumn37.CellAppearance = appearance28;
            ultraGridColumn37.Header.Caption = "Descripción";
            ultraGridColumn37.Header.VisiblePosition = 8;
            ultraGridColumn37.RowLayoutColumnInfo.OriginX = 2;
            ultraGridColumn37.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn37.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(305, 22);
            ultraGridColumn37.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn37.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn44.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            appearance29.TextHAlignAsString = "Center";
            appearance29.TextVAlignAsString = "Middle";
            ultraGridColumn44.CellAppearance = appearance29;
            ultraGridColumn44.Header.Caption = "Inv.";
            ultraGridColumn44.Header.VisiblePosition = 9;
            ultraGridColumn44.RowLayoutColumnInfo.OriginX = 6;
            ultraGridColumn44.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn44.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(27, 0);
            ultraGridColumn44.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn44.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn38.Header.VisiblePosition = 10;
            ultraGridColumn38.Hidden = true;
            ultraGridColumn38.RowLayoutColumnInfo.OriginX = 6;
            ultraGridColumn38.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn38.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn38.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn70.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
            ultraGridColumn70.Header.Caption = "Tipo Precio Acordado";
            ultraGridColumn70.Header.VisiblePosition = 11;
            ultraGridColumn70.Hidden = true;
            ultraGridColumn70.RowLayoutColumnInfo.OriginX = 14;
            ultraGridColumn70.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn70.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(39, 0);
            ultraGridColumn70.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn70.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn71.Header.VisiblePosition = 12;
            ultraGridColumn71.Hidden = true;
            ultraGridColumn71.RowLayoutColumnInfo.OriginX = 16;
            ultraGridColumn71.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn71.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(33, 0);
            ultraGridColumn71.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn71.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn72.Header.VisiblePosition = 13;
            ultraGridColumn72.Hidden = true;
            ultraGridColumn72.RowLayoutColumnInfo.OriginX = 14;
            ultraGridColumn72.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn72.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(26, 0);
            ultraGridColumn72.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn72.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn78.CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
            appearance88.ForeColor = System.Drawing.Color.Gray;
            appearance88.TextHAlignAsString = "Right";
            appearance88.TextVAlignAsString = "Middle";
            ultraGridColumn78.CellAppearance = appearance88;
            ultraGridColumn78.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
            ultraGridColumn78.Header.Caption = "UV";
            ultraGridColumn78.Header.VisiblePosition = 14;
            ultraGridColumn78.RowLayoutColumnInfo.OriginX = 14;
            ultraGridColumn78.RowLayoutColumnInfo.OriginY = 0;
            ultraGridColumn78.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(25, 0);
            ultraGridColumn78.RowLayoutColumnInfo.SpanX = 2;
            ultraGridColumn78.RowLayoutColumnInfo.SpanY = 2;
            ultraGridColumn79.Header.VisiblePosition = 15;
            ultraGridColumn79.Hidden = true;
            ultraGridColumn80.Header.VisiblePosition = 16;
            ultraGridColumn80.Hidden = true;
            ultraGridColumn81.Header.VisiblePosition = 17;
            ultraGridColumn81.Hidden = true;
            ultraGridColumn83.Header.VisiblePosition = 18;
            ultraGridColumn83.Hidden = true;
            ultraGridColumn85.Header.VisiblePosition = 19;
            ultraGridColumn85.Hidden = true;
            ultraGridColumn82.Header.VisiblePosition = 20;
            ultraGridColumn82.Hidden = true;
            ultraGridColumn89.Header.VisiblePosition = 21;
            ultraGridColumn89.Hidden = true;
            ultraGridColumn73.Header.VisiblePosition = 22;
            ultraGridColumn73.Hidden = true;
            ultraGridColumn74.DataType = typeof(int);
            ultraGridColumn74.Header.VisiblePosition = 23;
            ultraGridColumn74.Hidden = true;
            ultraGridColumn75.Header.VisiblePosition = 24;
            ultraGridColumn75.Hidden = true;
            ultraGridColumn76.Header.VisiblePosition = 25;
            ultraGridColumn76.Hidden = true;
            ultraGridColumn86.DataType = typeof(bool);
            ultraGridColumn86.Header.VisiblePosition = 26;
            ultraGridColumn86.Hidden = true;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn33,
            ultraGridColumn34,
            ultraGridColumn35,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn36,
            ultraGridColumn37,
            ultraGridColumn44,
            ultraGridColumn38,
            ultraGridColumn70,
            ultraGridColumn71,
            ultraGridColumn72,
            ultraGridColumn78,
            ultraGridColumn79,
            ultraGridColumn80,
            ultraGridColumn81,
            ultraGridColumn83,
            ultraGridColumn85,
            ultraGridColumn82,
            ultraGridColumn89,
            ultraGridColumn73,
            ultraGridColumn74,
            ultraGridColumn75,
            ultraGridColumn76,
            ultraGridColumn86});
            ultraGridBand2.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
            this.grdDetalle.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.grdDetalle.DisplayLayout.GroupByBox.Prompt = "Drag a column header here to group by that column.";
            this.grdDetalle.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.FixedAddRowOnTop;
            this.grdDetalle.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdDetalle.DisplayLayout.Override.MaxSelectedRows = 1;
            this.grdDetalle.DisplayLayout.Override.NullText = "";
            this.grdDetalle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDetalle.Location = new System.Drawing.Point(0, 0);
            this.grdDetalle.Name = "grdDetalle";
            this.grdDetalle.Size = new System.Drawing.Size(810, 156);
            this.grdDetalle.TabIndex = 0;
            this.grdDetalle.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChangeOrLostFocus;
            this.grdDetalle.AfterCellActivate += new System.EventHandler(this.grdDetalle_AfterCellActivate);
            this.grdDetalle.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDetalle_AfterCellUpdate);
            this.grdDetalle.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdDetalle_InitializeLayout);
            this.grdDetalle.AfterRowActivate += new System.EventHandler(this.grdDetalle_AfterRowActivate);
            this.grdDetalle.AfterRowsDeleted += new System.EventHandler(this.grdDetalle_AfterRowsDeleted);
            this.grdDetalle.AfterRowInsert += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grdDetalle_AfterRowInsert);
            this.grdDetalle.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.grdDetalle_AfterRowUpdate);
            this.grdDetalle.BeforeRowUpdate += new Infragistics.Win.UltraWinGrid.CancelableRowEventHandler(this.grdDetalle_BeforeRowUpdate);
            this.grdDetalle.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDetalle_ClickCellButton);
            this.grdDetalle.BeforeCellActivate += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(this.grdDetalle_BeforeCellActivate);
            this.grdDetalle.BeforeCellDeactivate += new System.ComponentModel.CancelEventHandler(this.grdDetalle_BeforeCellDeactivate);
            this.grdDetalle.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.grdDetalle_BeforeExitEditMode);
            this.grdDetalle.BeforeRowDeactivate += new System.ComponentModel.CancelEventHandler(this.grdDetalle_BeforeRowDeactivate);
            this.grdDetalle.BeforeRowInsert += new Infragistics.Win.UltraWinGrid.BeforeRowInsertEventHandler(this.grdDetalle_BeforeRowInsert);
            this.grdDetalle.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdDetalle_BeforeCellUpdate);
            this.grdDetalle.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.grdDetalle_BeforeRowsDeleted);
            this.grdDetalle.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.grdDetalle_ClickCell);
            this.grdDetalle.Enter += new System.EventHandler(this.grdDetalle_Enter);
            this.grdDetalle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDetalle_KeyDown);
            this.grdDetalle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.grdDetalle_KeyPress);
            this.grdDetalle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdDetalle_KeyUp);
            this.grdDetalle.Leave += new System.EventHandler(this.grdDetalle_Leave);
            this.grdDetalle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grdDetalle_MouseUp);
            // 
            // dsCotizacion1
            // 
            this.dsCotizacion1.DataSetName = "dsCotizacion";
            this.dsCotizacion1.Locale = new System.Globalization.CultureInfo("en-US");
            this.dsCotizacion1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ColorPrecioMayorista
            // 
            this.ColorPrecioMayorista.Color = System.Drawing.Color.LightCoral;
            this.ColorPrecioMayorista.Location = new System.Drawing.Point(203, 17);
            this.ColorPrecioMayorista.Name = "ColorPrecioMayorista";
            this.ColorPrecioMayorista.ReadOnly = true;
            this.ColorPrecioMayorista.Size = new System.Drawing.Size(25, 21);
            this.ColorPrecioMayorista.TabIndex = 7;
            this.ColorPrecioMayorista.Text = "LightCoral";
            // 
            // ColorPrecioFlota
            // 
            this.ColorPrecioFlota.Color = System.Drawing.Color.Khaki;
            this.ColorPrecioFlota.Location = new System.Drawing.Point(118, 17);
            this.ColorPrecioFlota.Name = "ColorPrecioFlota";
            this.ColorPrecioFlota.ReadOnly = true;
            this.ColorPrecioFlota.Size = new System.Drawing.Size(25, 21);
            this.ColorPrecioFlota.TabIndex = 6;
            this.ColorPrecioFlota.Text = "Khaki";
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(147, 24);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(81, 15);
            this.ultraLabel7.TabIndex = 4;
            this.ultraLabel7.Text = "Mayorista:";
            // 
            // cDetalleFactura
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pFill);
            this.Controls.Add(this.pBottom);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "cDetalleFactura";
            this.Size = new System.Drawing.Size(810, 212);
            this.Enter += new System.EventHandler(this.cDetalleFactura_Enter);
            this.pBottom.ResumeLayout(false);
            this.pBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescuentoHidden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalHidden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuestoHidden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubtotalHidden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtImpuesto)).EndInit();
            this.pFill.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ColorPrecioDetalle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDetalle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCotizacion1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColorPrecioMayorista)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ColorPrecioFlota)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
