/*
 * A small modal choice dialog whose caller reads DialogResult: Facturar returns OK and Cancelar
 * returns Cancel. The seller and client boxes and the Facturar button are public, so the caller
 * can read or preset them. The check box starts checked, which keeps the client box disabled with
 * its default text, and unchecking it enables the box for typing. Both buttons share one pair of
 * hover handlers that restyle whichever button raised the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;


namespace Galnelin.Bodega
{
	public class frmOpcionesFacturacionRapida : System.Windows.Forms.Form
	{
		public Infragistics.Win.Misc.UltraButton cmdEfectivo;
		private Infragistics.Win.Misc.UltraButton cmdCheque;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor1;
		private Infragistics.Win.Misc.UltraLabel txtcliente;
		public Infragistics.Win.UltraWinEditors.UltraTextEditor txtcli;
		public Infragistics.Win.UltraWinEditors.UltraTextEditor txtven;
		private System.ComponentModel.Container components = null;

		public frmOpcionesFacturacionRapida()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.cmdEfectivo = new Infragistics.Win.Misc.UltraButton();
			this.cmdCheque = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraCheckEditor1 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.txtcliente = new Infragistics.Win.Misc.UltraLabel();
			this.txtcli = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.txtven = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			((System.ComponentModel.ISupportInitialize)(this.txtcli)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtven)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdEfectivo
			// 
			appearance9.BorderColor = System.Drawing.SystemColors.Control;
			this.cmdEfectivo.Appearance = appearance9;
			this.cmdEfectivo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.cmdEfectivo.FlatMode = true;
			this.cmdEfectivo.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdEfectivo.ImageSize = new System.Drawing.Size(32, 32);
			this.cmdEfectivo.Location = new System.Drawing.Point(0, 77);
			this.cmdEfectivo.Name = "cmdEfectivo";
			this.cmdEfectivo.Size = new System.Drawing.Size(292, 40);
			this.cmdEfectivo.SupportThemes = false;
			this.cmdEfectivo.TabIndex = 1;
			this.cmdEfectivo.Text = "Facturar";
			this.cmdEfectivo.Click += new System.EventHandler(this.cmdEfectivo_Click);
			this.cmdEfectivo.MouseEnter += new System.EventHandler(this.cmdEfectivo_MouseEnter);
			this.cmdEfectivo.MouseLeave += new System.EventHandler(this.cmdEfectivo_MouseLeave);
			// 
			// cmdCheque
			// 
			appearance17.BorderColor = System.Drawing.SystemColors.Control;
			appearance17.Image = 0;
			appearance17.ImageHAlign = Infragistics.Win.HAlign.Right;
			this.cmdCheque.Appearance = appearance17;
			this.cmdCheque.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.cmdCheque.FlatMode = true;
			this.cmdCheque.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdCheque.ImageSize = new System.Drawing.Size(24, 24);
			this.cmdCheque.Location = new System.Drawing.Point(0, 117);
			this.cmdCheque.Name = "cmdCheque";
			this.cmdCheque.Size = new System.Drawing.Size(292, 40);
			this.cmdCheque.SupportThemes = false;
			this.cmdCheque.TabIndex = 2;
			this.cmdCheque.Text = "Cancelar";
			this.cmdCheque.Click += new System.EventHandler(this.cmdCheque_Click);
			this.cmdCheque.MouseEnter += new System.EventHandler(this.cmdEfectivo_MouseEnter);
			this.cmdCheque.MouseLeave += new System.EventHandler(this.cmdEfectivo_MouseLeave);
			// 
			// ultraLabel1
			// 
			appearance2.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
			appearance2.FontData.SizeInPoints = 10F;
			appearance2.TextHAlign = Infragistics.Win.HAlign.Center;
			this.ultraLabel1.Appearance = appearance2;
			this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.ultraLabel1.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(292, 16);
			this.ultraLabel1.TabIndex = 11;
			this.ultraLabel1.Text = "Opciones";
			// 
			// ultraLabel5
			// 
			this.ultraLabel5.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ultraLabel5.Location = new System.Drawing.Point(24, 24);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(64, 16);
			this.ultraLabel5.TabIndex = 13;
			this.ultraLabel5.Text = "Vendedor:";
			// 
			// ultraCheckEditor1
			// 
			this.ultraCheckEditor1.Checked = true;
			this.ultraCheckEditor1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ultraCheckEditor1.Location = new System.Drawing.Point(0, 48);
			this.ultraCheckEditor1.Name = "ultraCheckEditor1";
			this.ultraCheckEditor1.Size = new System.Drawing.Size(17, 20);
			this.ultraCheckEditor1.TabIndex = 5;
			this.ultraCheckEditor1.CheckedChanged += new System.EventHandler(this.ultraCheckEditor1_CheckedChanged);
			// 
			// txtcliente
			// 
			this.txtcliente.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtcliente.Location = new System.Drawing.Point(24, 48);
			this.txtcliente.Name = "txtcliente";
			this.txtcliente.Size = new System.Drawing.Size(64, 16);
			this.txtcliente.TabIndex = 15;
			this.txtcliente.Text = "Cliente :";
			// 
			// txtcli
			// 
			this.txtcli.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
			this.txtcli.Enabled = false;
			this.txtcli.Font = new System.Drawing.Font("Century Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtcli.Location = new System.Drawing.Point(112, 48);
			this.txtcli.Name = "txtcli";
			this.txtcli.Size = new System.Drawing.Size(176, 22);
			this.txtcli.TabIndex = 4;
			this.txtcli.Text = "Cliente de Tienda";
			// 
			// txtven
			// 
			this.txtven.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
			this.txtven.Enabled = false;
			this.txtven.Location = new System.Drawing.Point(112, 24);
			this.txtven.Name = "txtven";
			this.txtven.Size = new System.Drawing.Size(176, 21);
			this.txtven.TabIndex = 3;
			this.txtven.Text = "04-13";
			// 
			// frmOpcionesFacturacionRapida
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 157);
			this.Controls.Add(this.txtven);
			this.Controls.Add(this.ultraCheckEditor1);
			this.Controls.Add(this.txtcli);
			this.Controls.Add(this.txtcliente);
			this.Controls.Add(this.ultraLabel5);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this.cmdEfectivo);
			this.Controls.Add(this.cmdCheque);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmOpcionesFacturacionRapida";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Opciones de Facturacion Rapida";
			this.Load += new System.EventHandler(this.frmOpcionesFacturacionRapida_Load);
			this.MouseEnter += new System.EventHandler(this.frmOpcionesFacturacionRapida_MouseEnter);
			((System.ComponentModel.ISupportInitialize)(this.txtcli)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtven)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmOpcionesFacturacionRapida_MouseEnter(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Shared by both buttons, so it casts sender instead of naming a button, and it draws a
		/// vertical gradient from the highlight colours to white.
		/// </summary>
		private void cmdEfectivo_MouseEnter(object sender, System.EventArgs e)
		{
			((UltraButton)sender).Appearance.BorderColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.Highlight );
			((UltraButton)sender).Appearance.BackColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.InactiveCaptionText );
			((UltraButton)sender).Appearance.BackColor2 = System.Drawing.Color.White;
			((UltraButton)sender).Appearance.BackGradientStyle = GradientStyle.Vertical;
		}

		/// <summary>
		/// Setting the gradient style to None is what removes the hover effect, since BackColor2 is
		/// left unchanged.
		/// </summary>
		private void cmdEfectivo_MouseLeave(object sender, System.EventArgs e)
		{
            ((UltraButton)sender).Appearance.BorderColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.Control );
			((UltraButton)sender).Appearance.BackColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.Control );
			((UltraButton)sender).Appearance.BackGradientStyle = GradientStyle.None;
		}

		private void cmdEfectivo_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cmdCheque_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Only an unchecked box enables the client field, and focus moves there so the user can
		/// type at once.
		/// </summary>
		private void ultraCheckEditor1_CheckedChanged(object sender, System.EventArgs e)
		{
            if (ultraCheckEditor1.Checked)
			{
				txtcli.Enabled = false;
			}
			else
			{
				txtcli.Enabled = true;
				this.txtcli.Focus();
			}
		}

		private void frmOpcionesFacturacionRapida_Load(object sender, System.EventArgs e)
		{
			// Focus starts on Facturar, so pressing Enter confirms the dialog straight away.
			this.cmdEfectivo.Focus();
		}
	}
}
