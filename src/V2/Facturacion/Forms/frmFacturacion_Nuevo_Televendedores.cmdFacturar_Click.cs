/*
 * Event handling and database work for finishing an invoice on the televentas billing form.
 * cmdFacturar_Click validates the payment method, including the short-term credit (CCP) checks,
 * and the credit client data. It then builds the invoice, registers seller and mechanic
 * commissions and saves everything, opening one PostgreSQL transaction after the commission and
 * quotation objects are prepared. Helper methods check overdue balances and credit limits against
 * the same shared connection, flag rows whose stock is below the quantity sold, and print
 * contingency invoices. FacturaCommit and FacturaRollback receive the invoice, commissions and
 * quotation together, so each outcome is handled in one place.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Galnelin.Core;
using Galnelin.Core.Personal;
using static Galnelin.Core.Tools;
using Galnelin.Core.Users_Login;
using System.Linq;
using Galnelin.Bodega.V2.Facturacion.Clases;
using Galnelin.Bodega.V2.Facturacion.Components;
using Galnelin.Core.Televentas;
using Core.Clases.CajaDialogo;
using Core.Credito_Corto_Plazo;
using Core.Extras;
using Devart.Data.PostgreSql;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Public_Internal.Sql;

#pragma warning disable 168
#pragma warning disable 219
namespace Galnelin.Bodega.V2.Facturacion.Forms
{
	public partial class frmFacturacion_Nuevo_Televendedores : Form
	{
		/// <summary>
		/// Runs only while the button is enabled, and stops at the first failed check, usually
		/// after a message. For CCP failures it often puts the header back to cash (CONTADO) with
		/// the same payment-form code, so the user can pick another form without losing the
		/// selection.
		/// </summary>
		private void cmdFacturar_Click(object sender, EventArgs e)
		{
			// Rolls back any transaction still pending on the shared connection and reopens it if
			// needed, so the transaction begun further down starts on a usable connection.
			pscConnection.Rollback();
			if (pscConnection.State != ConnectionState.Open)
				pscConnection.Open();

			// Cleared on every click and set to true only after the CCP checks pass, so a rejected
			// or abandoned CCP attempt is not carried into this invoice.
			Pro_Es_Factura_CCP = false;

			int codigoFormaPago = 0;
			if (cEncabezadoFactura2.cmbFormaPago.Value != null)
				codigoFormaPago = (int)cEncabezadoFactura2.cmbFormaPago.Value;

			if (cmdFacturar.Enabled)
			{
				// The bound is inclusive: a subtotal of 0.01 is rejected, while 0.02 continues.
				if (cDetalleFactura1.SubTotal <= Convert.ToDecimal(0.01))
				{
					MessageBox.Show("El Subtotal debe ser mayor a Cero", "GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// The total, not the subtotal, is what the CCP guarantor's available amount and
				// the authorization dialog are checked against.
				decimal totalCompra = cDetalleFactura1.Total;

				//SE VALIDA SI SE INGRESARON LAS CLAVES DEL VENDEDOR AVAL PARA APLICAR A CCP
				if (codigoFormaPago == (int)Galnelin.Core.Medio_De_Pago.Codigos_Pagos.Credito_Corto_Plazo
					|| codigoFormaPago == (int)Galnelin.Core.Medio_De_Pago.Codigos_Pagos.Credito_Corto_Plazo_Tarjeta)
				{

					// CCP needs the branch to have it enabled and the current seller to be a
					// guarantor. The detailed checks only run when Pro_ClienteExperto is non-zero;
					// with zero, CCP goes on without setting Pro_Es_Factura_CCP.
					if (Pro_SucursalFacturaCCP)
					{
						if (Pro_Vendedor_EsAval)
						{
							//CLIENTE EXPERTO
							if (Pro_ClienteExperto != 0)
							{
								//1. VALIDADIONES GENERALES
								if (totalCompra > Pro_Monto_Disponible_Vendedor)
								{
									// For example, a total of 1500 against an available 1000 for
									// the seller stops the invoice here.
									CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "No se puede facturar por " +
									"Credito Corto Plazo. El aval no tiene el suficiente crédito para realizar la transacción, " +
									"intente con otra forma de pago. ", CajaDialogo.BotonesDialogo.Aceptar);
									// Resets the payment type to cash but writes back the original
									// form code, so the form combo keeps the user's selection.
									cEncabezadoFactura2.cmbTipoPago.Value = (int)Galnelin.Core.Medio_De_Pago.Tipos_Pagos.CONTADO;
									cEncabezadoFactura2.cmbFormaPago.Value = codigoFormaPago;
									return;
								}


								//2. VALIDACIONES PARA CREAR LA CUENTA CREDITO X EXPERTO
								Pro_Es_Factura_CCP = true;
								//2.1 SI EL CAMPO cuentacredito EN public.clientes CONTIENE DATOS SET LA CUENTA PARA NO CREARLA
								ValidacionCreacionCuentaCreditoExperto(codigoFormaPago);

								//3. SE VALIDA QUE EL CLIENTE NO TENGA SALDOS VENCIDOS
								ValidarClienteTieneSaldosVencidos(Pro_CuentaCredito_CCP.Trim());

								// Set by ValidarClienteTieneSaldosVencidos, which is called just
								// above with the account chosen by
								// ValidacionCreacionCuentaCreditoExperto. That order is needed for
								// Pro_CuentaCredito_CCP to be filled first.
								if (Pro_TieneSaldoVencido)
								{
									CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "No se puede facturar por " +
									"Crédito Corto Plazo. El cliente tiene saldo de " + string.Format("{0:C}", Pro_Monto_Vencido) + " intente con otra forma de pago. ", CajaDialogo.BotonesDialogo.Aceptar);

									cEncabezadoFactura2.cmbTipoPago.Value = (int)Galnelin.Core.Medio_De_Pago.Tipos_Pagos.CONTADO;
									cEncabezadoFactura2.cmbFormaPago.Value = codigoFormaPago;
									// Restores the seller code in the options control along with
									// the payment fields.
									cOpcionesFactura1.txtCodigoVendedor.Text = Pro_CodigoVendedor;
									return;
								}

								// Runs only after the overdue check, so a client with an overdue
								// balance gets that message instead of this one.
								if (!ValidarClienteExpertoAplicaCCP())
								{
									CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "Por el momento este cliente no aplica a un Crédito Corto Plazo. " +
										"Por favor intente con otra forma de pago. ", CajaDialogo.BotonesDialogo.Aceptar);

									cEncabezadoFactura2.cmbTipoPago.Value = (int)Galnelin.Core.Medio_De_Pago.Tipos_Pagos.CONTADO;
									cEncabezadoFactura2.cmbFormaPago.Value = codigoFormaPago;
									cOpcionesFactura1.txtCodigoVendedor.Text = Pro_CodigoVendedor;
									return;
								}

								//SE VALIDA QUE TENGA ESPACIO DISPONIBLE PARA HABILITAR ESE VENDEDOR COMO AVAL
								frmValidarNivelAutorizacion frmValidarEstado = new frmValidarNivelAutorizacion(pscConnection,
									(int)Galnelin.Core.Personal.Tipos_Personal.Codigos_Tipos_Personal.Jefe_Oficina, soSucursal.NumSucursal,
									Pro_CuentaCredito_CCP.Trim(), totalCompra, UserActual);

								// The dialog asks for the codes of an office head and a guarantor
								// seller for this branch, account and total. Anything other than
								// OK returns the header to cash.
								frmValidarEstado.ShowDialog();

								if (frmValidarEstado.DialogResult != DialogResult.OK)
								{
									cEncabezadoFactura2.cmbTipoPago.Value = (int)Galnelin.Core.Medio_De_Pago.Tipos_Pagos.CONTADO;
									cEncabezadoFactura2.cmbFormaPago.Value = codigoFormaPago;
									return;
								}

								// The codes chosen in the dialog are kept on the form and later
								// copied to the invoice as the guarantor and the approving head.
								Pro_JefeComercial_Autorizo = frmValidarEstado.Pro_CodigoJefeComercialSeleccionado;
								Pro_VendedorAval = frmValidarEstado.Pro_CodigoVendedorSeleccionado;

								//SE VALIDA QUE EL USUARIO QUE INGRESO LOS CODIGOS SEA REALMENTE UN JEFECOMERCIAL Y UN VENDEDOR AVAL
								Pro_VendedorAvalAplicaCCP = false;
								// The flag is cleared just above so that only this call can set
								// it. A guarantor who is not enabled leaves the header as it is,
								// unlike the other CCP rejections.
								ValidarVendedorEsAval(Pro_VendedorAval, true);
								if (!Pro_VendedorAvalAplicaCCP)
								{
									CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo",
										"El aval que ingresó claves no está habilitado " +
										"para facturar con Credito a Corto Plazo.",
										CajaDialogo.BotonesDialogo.Aceptar);
									return;
								}
							}
						}
						else
						{
							//VENDEDOR AVAL
							CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "Usted no está habilitado como aval para otorgar " +
								"creditos a corto plazo. Por favor comuníquelo a su jefe inmediato. ", CajaDialogo.BotonesDialogo.Aceptar);
							cEncabezadoFactura2.cmbTipoPago.Value = (int)Galnelin.Core.Medio_De_Pago.Tipos_Pagos.CONTADO;
							cEncabezadoFactura2.cmbFormaPago.Value = codigoFormaPago;
							return;
						}
					}
					else
					{
						//EN SUCURSALES QUE NO SE HA INICIADO FASE 1 CCP
						if (codigoFormaPago == (int)Galnelin.Core.Medio_De_Pago.Codigos_Pagos.Credito_Corto_Plazo
							|| codigoFormaPago == (int)Galnelin.Core.Medio_De_Pago.Codigos_Pagos.Credito_Corto_Plazo_Tarjeta)
						{
							// This check repeats the outer condition, so it is always true in this
							// branch.
							CajaDialogo.Show(this.FindForm(), "Facturación Credito Corto Plazo", "Esta sucursal no tiene habilitada la " +
							"facturación por Credito a Corto Plazo. Por favor cambie la forma de pago.", CajaDialogo.BotonesDialogo.Aceptar);
							return;
						}
					}
				}

				// An undefined billing type stops the flow. Otherwise the credit-client rules
				// below apply only when the payment form is not CCP and the header is not marked
				// CCP.
				if (cEncabezadoFactura2.TipoFacturacion != TipoFacturacion.NoDefinido)
				{
					if (codigoFormaPago != (int)Medio_De_Pago.Codigos_Pagos.Credito_Corto_Plazo
							&& codigoFormaPago != (int)Medio_De_Pago.Codigos_Pagos.Credito_Corto_Plazo_Tarjeta)
					{
						if (!cEncabezadoFactura2.Es_CCP)
						{
							if (cEncabezadoFactura2.ClienteCredito != null)
							{
								if (cEncabezadoFactura2.ClienteCredito.CuentaCredito != null)
								{
									if (cEncabezadoFactura2.ClienteCredito.CuentaCredito != "")
									{
										if (cEncabezadoFactura2.ClienteCredito.Es_Incobrable == true)
										{
											MessageBox.Show(
												"Esta es una cuenta incobrable y como tiene saldos vencidos no se le puede facturar.\nPara mayor informacion consulte al Departamento de Creditos!!!",
												"GALNELIN", MessageBoxButtons.OK,
												MessageBoxIcon.Exclamation);
											return;
										}

										// DBNull.Value.ToString() is the empty string, so this
										// accepts neither an empty nor a null purchase-order
										// number.
										if (cEncabezadoFactura2.OrdenCompra == "" ||
											cEncabezadoFactura2.OrdenCompra == null ||
											cEncabezadoFactura2.OrdenCompra ==
											System.DBNull.Value.ToString())
										{
											MessageBox.Show(
												"Esta compra es al credito, Favor ingrese el Numero de Orden de Compra!",
												"GALNELIN", MessageBoxButtons.OK,
												MessageBoxIcon.Exclamation);
											cEncabezadoFactura2.txtOrdenCompra.Focus();
											return;
										}
										else
										{
											// Credit days must be positive, so an account with 0
											// days configured cannot be billed on credit.
											if (Convert.ToInt32(cOpcionesFactura1.txtDias.Value) <= 0)
											{
												CajaDialogo.Error(
													"Esta cuenta no tiene configurado los dias credito...Consulte departamento de credito.");
												return;
											}
										}
									}
								}
							}
						}
					}
				}
				else
				{
					AlertasSistema.Error("No se ha asignado el tipo de facturacion!");
					return;
				}

				// Unlike the block above, this runs for any client with a non-empty credit
				// account, CCP included. ValidarCuentaCredito may open an authorization dialog.
				if (cEncabezadoFactura2.ClienteCredito != null)
				{
					if (cEncabezadoFactura2.ClienteCredito.CuentaCredito != null)
					{
						if (cEncabezadoFactura2.ClienteCredito.CuentaCredito != "")
						{
							if (!ValidarCuentaCredito(cEncabezadoFactura2.ClienteCredito))
							{
								return;
							}
						}
					}
				}

				try
				{
					// For Especial and Normal billing with no credit account, the user is
					// validated through frmValidacionUsuario before the invoice goes on.
					if (tFacturacion == TipoFacturacion.Especial ||
					    tFacturacion == TipoFacturacion.Normal)
					{
						if (cEncabezadoFactura2.ClienteCredito == null ||
						    cEncabezadoFactura2.ClienteCredito.CuentaCredito == null ||
						    cEncabezadoFactura2.ClienteCredito.CuentaCredito == "")
						{
							frmValidacionUsuario frmUsuario = new frmValidacionUsuario(pscConnection);
							frmUsuario.ValidarUsuario(sUser);
						}
					}

					// Quick-billing mode: the dialog supplies the client name and seller code.
					// They are pushed through the header and options controls' own validation and
					// key handlers, as if the user had typed them and pressed Enter.
					if (CodB == true)
					{
						frmOpcionesFacturacionRapida frmOpcFactRapida = new frmOpcionesFacturacionRapida();
						frmOpcFactRapida.ShowDialog();
						if (frmOpcFactRapida.DialogResult == DialogResult.OK)
						{
							cEncabezadoFactura2.NombreCliente = frmOpcFactRapida.txtcli.Text;
							CancelEventArgs e2 = new CancelEventArgs();
							e2.Cancel = false;
							cEncabezadoFactura2.txtNombreCliente_Validating(sender, e2);
							KeyEventArgs k = new KeyEventArgs(Keys.Return);
							cEncabezadoFactura2.txtNombreCliente_KeyDown(sender, k);
							cOpcionesFactura1.txtCodigoVendedor.Text = frmOpcFactRapida.txtven.Text;
							cOpcionesFactura1.txtCodigoVendedor_Validated(sender, e);
							
						}
						else
						{
							// Cancelling the quick-billing dialog blocks this click through pasar.
							// The flag is set back to true after the try body.
							pasar = false;
						}
					}

					// Ends as true when VerificarGrid returns true for a row, which skips billing
					// and shows the repeated-code or zero-quantity message.
					bool NoExisteTroncales = false;
					if (pasar && IsOk())
					{
						foreach (UltraGridRow row in cDetalleFactura1.grdDetalle.Rows)
						{
							if (cDetalleFactura1.VerificarGrid(Convert.ToString(row.Cells["codigoproducto"].Value),
							    Convert.ToInt32(row.Cells["cantidad"].Value)))
							{
								NoExisteTroncales = true;
								break;
							}
							NoExisteTroncales = false;
						}
						if (!NoExisteTroncales)
						{
							if (AlertasSistema.Question("¿Esta seguro que desea facturar los productos actuales?") ==
							    DialogResult.Yes)
							{
								// This first Factura is used only to check the tax-authority
								// requirements on the net amount (subtotal minus discount), RTN,
								// ID type and name. The name, RTN and fiscal-change data it
								// collects are then copied onto the invoice that is actually
								// saved.
								Galnelin.Core.Factura f = new Galnelin.Core.Factura(ref pscConnection);
								f.CuentaCredito = cEncabezadoFactura2.ClienteCredito;
								if (!f.ValidarRequisitosDEI(
									    (cDetalleFactura1.SubTotal - cDetalleFactura1.Descuento),
									    cOpcionesFactura1.rtnCliente.Text.Trim(),
									    cOpcionesFactura1.cmbIdentificacion.Value,
									    cEncabezadoFactura2.txtNombreCliente.Text.Trim()
								    ))
								{
									return;
								}

								Galnelin.Core.Factura fFactura = null;
								try
								{
									// BuildFactura produces the invoice from the form. A
									// NullReferenceException while filling it ends the click with
									// a missing-fields message. Further down, branch "80" gets the
									// TELEVENTAS origin, and other branches get CONTINGENCIA or
									// NORMAL depending on the invoice type.
									fFactura = BuildFactura();
									fFactura.NombreCliente = f.NombreCliente;
									fFactura.RTN_Cliente = f.RTN_Cliente;
									//Datos para registrar los cambios en los datos fiscales del cliente
									fFactura.CambiosFiscales_NombreyApellidoCliente =
										f.CambiosFiscales_NombreyApellidoCliente;
									fFactura.CambiosFiscales_NumeroIdentificacionCliente =
										f.CambiosFiscales_NumeroIdentificacionCliente;
									fFactura.CambiosFiscales_TipoDocumentoCliente =
										f.CambiosFiscales_TipoDocumentoCliente;
									fFactura.DestinoFiscal = f.DestinoFiscal;

									//SETEA VARIABLES PARA CCP
									if (Pro_SucursalFacturaCCP && Pro_Es_Factura_CCP)
									{
										// The CCP data is copied only when both the branch flag
										// and this click's CCP flag are set.
										fFactura.Es_CCP = Pro_Es_Factura_CCP;
										fFactura.CodigoVendedor_Aval = Pro_VendedorAval;
										fFactura.CCP_CodigoJefeComercial = Pro_JefeComercial_Autorizo;
									}

									//Origen Facturación
									if (soSucursal.NumSucursal.Trim() != "80")
									{
										//Factura Contingencia
										if (fFactura.Tipo_Factura == Galnelin.Core.Factura.Tipo_Factura_.CONTINGENCIA)
											fFactura.Origen_Facturacion =
												Galnelin.Core.Factura.ORIGEN_FACTURACION.CONTINGENCIA;
										//Factura Normal (SAP)
										else
											fFactura.Origen_Facturacion = Galnelin.Core.Factura.ORIGEN_FACTURACION.NORMAL;
									}
									//Factura Televentas
									else
										fFactura.Origen_Facturacion = Galnelin.Core.Factura.ORIGEN_FACTURACION.TELEVENTAS;


									fFactura.CodigoEmisorExtraFinanciamiento = cDetalleFactura1.CodigoEmisorExtraF;
									fFactura.TasaInteresExtraFinanciamientoComision = cDetalleFactura1.TasaInteresExtraF;
									fFactura.NumMesesExtraF = cDetalleFactura1.NumMesesExtraF;

									if (cOpcionesFactura1.CodigoVendedor != null && cOpcionesFactura1.CodigoVendedor != "")
										fFactura.CodigoVendedor = cOpcionesFactura1.CodigoVendedor.Trim();
								}
								catch (NullReferenceException ex)
								{
									AlertasSistema.Error(
										"No se puede facturar en este momento ya que faltan algunos campos indispensables, favor revise la factura y vuelva a intentar.\n" +
										ex.Message);
									return;
								}

								// Only a positive total reaches the save. Otherwise a fatal alert
								// is shown.
								if (fFactura.Total > 0)
								{
									if (pscConnection.State != ConnectionState.Open)
										pscConnection.Open();
									bool pagado = false;
									// The billing date comes from the branch. Cash sales are
									// marked paid and have their date moved forward, and the same
									// date and paid flag go into both commission records.
									DateTime _fecha = FacturacionDate(ref pscConnection, soSucursal.NumSucursal);
									if ((int)cEncabezadoFactura2.TipoPago == (int)Galnelin.Core.Tools.TipoPago.Contado)
									{
										pagado = true;
										//Se suman 1000 años para que nunca se actualice esta factura.
										_fecha = _fecha.AddYears(1000);
									}

									decimal impuestoConsumo = 0;
									// The card surcharge dCTC is passed to the commission
									// calculations only for credit-card payments. Any other form
									// uses 0.
									if ((int)cEncabezadoFactura2.FormaPago == (int)Galnelin.Core.Tools.FormaPago.TarjetaDeCredito)
										impuestoConsumo = dCTC;
									else
										impuestoConsumo = 0;

									// The mechanic commission is computed only if the mechanic
									// code loads. For an unpaid (credit) sale,
									// Ingreso_Banco_Costo_Media starts as true.
									Galnelin.Core.ComisionMecanico cmComisionMecanico =
										new Galnelin.Core.ComisionMecanico(ref pscConnection);
									bool Ingreso_Banco_Costo_Media = false;
									if (cOpcionesFactura1.CodigoMecanico.Trim() != "")
									{
										Galnelin.Core.Mecanico mMecanico = new Galnelin.Core.Mecanico(ref pscConnection);
										if (mMecanico.RecuperarRegistro(cOpcionesFactura1.CodigoMecanico.Trim()))
										{
											decimal pmgComision = fFactura.Detalle.CalcularComisionMecanico(
												mMecanico.Comision,
												dISC, impuestoConsumo);
											cmComisionMecanico.AgregarRegistro("",
												cOpcionesFactura1.CodigoMecanico.Trim(), _fecha, pmgComision, pagado,
												fFactura.Sucursal);
											Ingreso_Banco_Costo_Media = !pagado;
										}
									}

									Galnelin.Core.ComisionVendedor cvComisionVendedor =
										new Galnelin.Core.ComisionVendedor(ref pscConnection);
									// The seller commission record is added before the invoice
									// number exists. Its NumeroFactura is set only after the
									// invoice saves.
									decimal cvcComision = fFactura.Detalle.CalcularComisionVendedor(
										soSucursal.NumSucursal,
										tFacturacion, dISC, impuestoConsumo, fFactura.TipoFactura);
									cvComisionVendedor.AgregarRegistro("",
										cOpcionesFactura1.CodigoVendedor.Trim(), cvcComision, _fecha, pagado);

									//Si viene de una cotizacion cambio el estado de la factura..
									Galnelin.Core.Cotizacion cCotizacion = new Galnelin.Core.Cotizacion(ref pscConnection);
									// The quotation is marked as invoiced and modified before the
									// transaction begins, and its SalvarBaseDatos result later
									// decides between commit and rollback.
									if (sNumeroCotizacion != "" && cCotizacion.RecuperarRegistro(
										    sNumeroCotizacion, soSucursal.NumSucursal))
									{
										cCotizacion.Facturada = true;
										cCotizacion.ModificarRegistro();
									}

									// The transaction is passed explicitly to the commission
									// function commands below, and is committed or rolled back on
									// every path inside the following try.
									Devart.Data.PostgreSql.PgSqlTransaction trans = pscConnection.BeginTransaction();

									//SI VIENE DE UNA REFACTURACION SE ACTUALIZAN 2 CAMPOS DE LA FACTURA
									if (EsRefacturacion)
									{
										fFactura.Es_Refactura = EsRefacturacion;
										fFactura.Numero_Factura_Referencia = NumeroFacturaReferenciaRefactura;
									}

									//SE INGRESA EL VALOR DEL CODIGO DEL MECANICO
									string codigomecanico = "";
									codigomecanico = cOpcionesFactura1.CodigoMecanico;

									try
									{
										// The saves run in sequence: invoice, then seller
										// commission, then quotation. The first failure rolls back
										// the transaction with a message naming that step.
										if (fFactura.SalvarBaseDatos(mcCambio))
										{
											

											//Finalizando Token de Factura
											Clases.AuthorizationApi.FinalizarToken(Pro_userToken, pscConnection);
											// The authorization token is finalized only after the
											// invoice saves, and then cleared so it is not reused.
											Pro_userToken = null;

											cvComisionVendedor.NumeroFactura = fFactura.NumeroFactura;
											if (cvComisionVendedor.SalvarBaseDatos())
											{
												cmComisionMecanico.NumeroFactura = fFactura.NumeroFactura;
												if (cCotizacion.SalvarBaseDatos())
												{
													bool bindicador = true;

													//SI EL CODIGO DEL MECANICO NO ES VACIO (VENTA DE REPUESTOS)
													if (codigomecanico != "")
													{
														// Only when the options control asks for commission
														// generation is the mechanic function run. It first
														// sets Ingreso_Banco_Costo_Media to false, and turns
														// it back to true only if the function returns a
														// non-zero amount.
														decimal comision = 0;
														Devart.Data.PostgreSql.PgSqlCommand cmdcomision =
															new Devart.Data.PostgreSql.PgSqlCommand(
																"SELECT * FROM funciones.generar_comision_mecanico(:numerofactura, :sucursal, :codigomecanico);",
																pscConnection, trans);
														cmdcomision.Parameters.Add("numerofactura",
																PgSqlType.Char)
															.Value = fFactura.NumeroFactura;
														cmdcomision.Parameters.Add("sucursal", PgSqlType.Char).Value =
															fFactura.Sucursal;
														cmdcomision.Parameters.Add("codigomecanico", PgSqlType.Char)
															.Value = codigomecanico;
														Ingreso_Banco_Costo_Media = false;
														if ((bool)cOpcionesFactura1.opcionGenerarComision.Value)
														{
															try
															{
																// A database error here makes bindicador false,
																// which rolls back the transaction further down
																// instead of committing.
																comision = Convert.ToDecimal(
																	cmdcomision.ExecuteScalar());
															}
															catch (PgSqlException err)
															{
																var error = err.Message;
																bindicador = false;
																Console.WriteLine(err.Message);
															}

															if (comision != 0)
																Ingreso_Banco_Costo_Media = true;

															cmComisionMecanico.Comision = comision;
														}
													}

													//SI NO HAY CODIGO DE MECANICO ES PORQUE ES UN TICKET Y LA COMISION DEL VENDEDOR CAMBIA
													else
													{
														// With no mechanic code, the seller commission is
														// taken from generar_comisiones.
														decimal comision = 0;
														Devart.Data.PostgreSql.PgSqlCommand cmdcomision =
															new Devart.Data.PostgreSql.PgSqlCommand(
																"SELECT * FROM funciones.generar_comisiones(:numerofactura, :numerofactura, :sucursal);",
																pscConnection, trans);
														// The single numerofactura parameter fills both
														// :numerofactura placeholders in the query.
														cmdcomision.Parameters.Add("numerofactura",
																PgSqlType.Char)
															.Value = fFactura.NumeroFactura;
														cmdcomision.Parameters.Add("sucursal", PgSqlType.Char).Value =
															fFactura.Sucursal;
														try
														{
															comision = Convert.ToDecimal(cmdcomision.ExecuteScalar());
														}
														catch (PgSqlException err)
														{
															var error = err.Message;
															bindicador = false;
															Console.WriteLine(err.Message);
														}

														cvComisionVendedor.Comision = comision;
													}

													//revisamos si la cuenta credito fue utilizada para acumular puntos
													fFactura.Revisar_Actualiza_Puntos_Lealtad_Factura_Credito_Cuenta_Acumula_Puntos(
														0, ref pscConnection);

													// The commit happens only if every commission
													// function ran without a database error.
													// FacturaCommit then gets the invoice, both
													// commissions, the quotation and the bank-cost flag.
													if (bindicador)
													{
														trans.Commit();
														FacturaCommit(fFactura, cvComisionVendedor, cmComisionMecanico,
															cCotizacion, Ingreso_Banco_Costo_Media);

														//Verificar existencia de productos para requisiciones automaticas.
														if (tFacturacion == TipoFacturacion.Rapida &&
														    verificarProductosSinInventarios(fFactura.NumeroFactura))
														{
															// For quick billing, if any grid row's stock is
															// below its quantity, the automatic requisition
															// dialog opens for this invoice.
															Galnelin.Core.Requisicion.RequisicionesAutomaticas.
																FrmRequisicionAutomaticaPorVenta
																reqautomaticas =
																	new Galnelin.Core.Requisicion.RequisicionesAutomaticas.
																		FrmRequisicionAutomaticaPorVenta();
															reqautomaticas.ConstruirControl(pscConnection,
																soSucursal.NumSucursal, UserActual,
																cDetalleFactura1.grdDetalle, fFactura.NumeroFactura,
																true);
															reqautomaticas.ShowDialog();
														}

														// Especial and Normal billing close the form. After
														// that the form is either cleared for a new invoice
														// or, when it was opened from a televentas ticket,
														// returned with OK.
														if (tFacturacion == TipoFacturacion.Especial ||
														    tFacturacion == TipoFacturacion.Normal)
														{
															//Si es de tipo facturacion Especial o Normal cierro el form automaticamente.
															Close();
														}

														if (ticket_televentas == null)
															Clear();
														else
														{
															EsFacturado = true;
															EsCotizado = false;

															// Setting DialogResult on a form shown modally
															// closes it, so the caller sees EsFacturado as true.
															DialogResult = DialogResult.OK;
														}
													}
													else
													{
														// Reached when either commission function failed,
														// although the message only names the mechanic
														// commission.
														trans.Rollback();
														FacturaRollback(fFactura, cvComisionVendedor, cmComisionMecanico, cCotizacion,
															"No se pudo salvar el registro de la comisión del mecánico en la base de datos.");
													}
												}
												else //Rollback cotizacion
												{
													trans.Rollback();
													FacturaRollback(fFactura, cvComisionVendedor, cmComisionMecanico, cCotizacion,
														"No se pudo salvar el registro de la cotización en la base de datos.");
												}
											}
											else //Rollback comisionVendedor
											{
												trans.Rollback();
												FacturaRollback(fFactura, cvComisionVendedor, cmComisionMecanico, cCotizacion,
													"No se pudo salvar el registro de la comisión del vendedor en la base de datos.");
											}
										}
										else //Rollback factura
										{
											trans.Rollback();
											FacturaRollback(fFactura, cvComisionVendedor, cmComisionMecanico, cCotizacion,
												"No se pudo salvar el registro de la factura en la base de datos." +
												fFactura.Message);
										}
									}
									catch (GalnelinException ex)
									{
										trans.Rollback();
										FacturaRollback(fFactura, cvComisionVendedor, cmComisionMecanico, cCotizacion,
											"Error en la operación.\n" + ex.Message);
									}
								}
								else
								{
									AlertasSistema.Fatal(
										"No se puede facturar si el total de la factura es igual a 0, ingrese algun producto para poder crear la factura.");
								}
							}

							//SI VIENE LA FORMA AUTOMATICAMENTE SE CAMBIA EN LA VENTANA
							if (Pro_SucursalFacturaCCP && Pro_Es_Factura_CCP)
							{
								// Runs after the confirmation whether or not the invoice was
								// saved. It puts the header back to cash and keeps the CCP form
								// code.
								cEncabezadoFactura2.TipoPago = (int)Galnelin.Core.Medio_De_Pago.Tipos_Pagos.CONTADO;
								cEncabezadoFactura2.FormaPago = codigoFormaPago;
							}
						}
						else
						{
							AlertasSistema.Error(
								"Verifique los siguientes datos en la factura:\n1. Que no existan codigos troncales repetidos.\n2. Que no existan cantidades en cero.");
						}
					}

					// Not reached when an exception goes to the catch below.
					pasar = true;
				}
				catch (Exception ex)
				{
					// Any exception not handled inside is shown as an error alert, and the click
					// ends.
					AlertasSistema.Error(ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns true at the first grid row whose inventario is below cantidad, for example stock
		/// 2 against quantity 5. The invoice number argument is not read here.
		/// </summary>
		private bool verificarProductosSinInventarios(string p_numero_factura)
		{
			foreach (UltraGridRow row in cDetalleFactura1.grdDetalle.Rows)
			{
				if (Convert.ToInt32(row.Cells["inventario"].Value) < Convert.ToInt32(row.Cells["cantidad"].Value))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Prints only CONTINGENCIA invoices, and only if IncrementarCantidadImpresiones accepts
		/// the print. The argument passed tells it whether the invoice has already been printed
		/// successfully.
		/// </summary>
		private void ImprimirFactura(Galnelin.Core.Factura fFactura)
		{
			try
			{
				if (fFactura.Tipo_Factura == Galnelin.Core.Factura.Tipo_Factura_.CONTINGENCIA)
				{
					var facturasCaiUSO = new Core.Facturacion.Base.Documento_Contables(pscConnection, fFactura.NumeroFactura,
						soSucursal.NumSucursal,
						Core.Facturacion.Base.Documento_Contables.Enumerador_Documentos_Contables.Facturas);

					if (facturasCaiUSO.IncrementarCantidadImpresiones(fFactura.Cantidad_Impresiones_Con_Exito > 0, UserActual))
					{
						string printerMatricial = "";
						try
						{
							// If the impresora_inyeccion_caja setting is missing, ToString on null
							// throws, and the laser_printer1 setting is used instead.
							printerMatricial = System.Configuration.ConfigurationSettings.AppSettings["impresora_inyeccion_caja"].ToString();
						}
						catch (Exception)
						{
							printerMatricial = System.Configuration.ConfigurationSettings.AppSettings["laser_printer1"].ToString();
						}

						Galnelin.Reportes.rptFacturaCreditoExtendidaCF reporte_original = new Galnelin.Reportes.rptFacturaCreditoExtendidaCF
						(pscConnection, fFactura.NumeroFactura, soSucursal.NumSucursal, Galnelin.Core.Utilidades.Caja.Original_Copia_Documento_Caja.ORIGINAL);

						Galnelin.Reportes.rptFacturaCreditoExtendidaCF reporte_copia = new Galnelin.Reportes.rptFacturaCreditoExtendidaCF
						(pscConnection, fFactura.NumeroFactura, soSucursal.NumSucursal, Galnelin.Core.Utilidades.Caja.Original_Copia_Documento_Caja.COPIA);

						// The original and the copy go to the same printer. Both reports are run
						// before either is printed.
						reporte_original.Document.Printer.PrinterName =
						reporte_copia.Document.Printer.PrinterName = printerMatricial;

						reporte_original.Run();
						reporte_copia.Run();

						GrapeCity.ActiveReports.PrintExtension.Print(reporte_original.Document, false, false);
						GrapeCity.ActiveReports.PrintExtension.Print(reporte_copia.Document, false, false);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while building or printing shows a warning rather than stopping the
				// caller.
				CajaDialogo.Warning("No se pudo imprimir la factura de credito." +
				                    ex.Message);
			}
		}

		/// <summary>
		/// Returns false for an uncollectible account. Otherwise it checks each of the client's
		/// credit accounts for overdue balances and checks the credit limit with this invoice's
		/// total added. If either check fails, clients whose account earns points are refused
		/// outright, and others need approval in the authorization dialog.
		/// </summary>
		private bool ValidarCuentaCredito(ClienteCredito pclientecredito)
		{
			if (pclientecredito.CuentaCredito != "" && pclientecredito.Es_Incobrable == true)
			{
				MessageBox.Show(
					"Esta es una cuenta incobrable y como tiene saldos vencidos no se le puede facturar\nPara mayor informacion consulte a Cuentas x Cobrar!!!",
					"GALNELIN", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}

			Devart.Data.PostgreSql.PgSqlCommand cmdcuentascredito = new Devart.Data.PostgreSql.PgSqlCommand(
				"select cuentacredito from public.clientescredito where codigocliente = :codigocliente", pscConnection);
			cmdcuentascredito.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = pclientecredito.CodigoCliente;
			Devart.Data.PostgreSql.PgSqlDataReader drcuentascredito = cmdcuentascredito.ExecuteReader();
			string scuentacredito = "";
			System.Data.DataTable dtCuentasCreditoConSaldoVencido = new DataTable("dt");
			dtCuentasCreditoConSaldoVencido.Rows.Clear();
			dtCuentasCreditoConSaldoVencido.Columns.Clear();
			dtCuentasCreditoConSaldoVencido.Columns.Add("cuentacredito");
			int iquitarfilas = 0;
			object[] ob = {""};

			// Counts the accounts of the client for which SaldoVencido_ returns true. One such
			// account is enough to mark the client as overdue.
			while (drcuentascredito.Read())
			{
				scuentacredito = drcuentascredito.GetString(0);
				if (pclientecredito.SaldoVencido_(scuentacredito))
				{
					iquitarfilas = iquitarfilas + 1;
					ob[0] = scuentacredito;
					dtCuentasCreditoConSaldoVencido.Rows.Add(ob);
				}
			}

			// The reader is closed before ExcedioLimiteCredito runs its own query on the same
			// connection.
			drcuentascredito.Close();
			bool cuentaconsaldovencido = false;
			bool exedelimitecredito = false;

			if (iquitarfilas > 0)
			{
				cuentaconsaldovencido = true;
			}

			exedelimitecredito = ExcedioLimiteCredito(pclientecredito, cDetalleFactura1.Total);

			//Si tiene saldo vencido o excede su limite de credito entonces pasa la autorizacion sino continua normal.
			if (cuentaconsaldovencido == true || exedelimitecredito == true)
			{
				if (pclientecredito.Cuenta_Credito_Acumula_Puntos == true)
				{
					CajaDialogo.Error(
						"Este cliente tiene Saldos Vencidos o Excede el limite de credito, no tiene autorizado facturar, debe primero saldar sus cuentas. Avocar con departamento cobros.");
					return false;
				}
				else
				{
					// The dialog gets the total and both reasons. Only an OK result lets the
					// invoice continue.
					frmConsultaSaldosClientesCreditoParaAutorizacion frmConsulta =
						new frmConsultaSaldosClientesCreditoParaAutorizacion(pscConnection, pclientecredito,
							soSucursal.NumSucursal, sUser, cDetalleFactura1.Total, cuentaconsaldovencido,
							exedelimitecredito, UserActual);
					if (frmConsulta.ShowDialog(this) == DialogResult.OK)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Runs the same overdue scan as ValidarCuentaCredito but only builds a message: a text
		/// naming the client if any account is overdue, or the empty string if none is.
		/// </summary>
		private string VerificaSaldosVencidosCuentaCredito(ClienteCredito pclientecredito)
		{
			Devart.Data.PostgreSql.PgSqlCommand cmdcuentascredito = new Devart.Data.PostgreSql.PgSqlCommand(
				"select cuentacredito from public.clientescredito where codigocliente = :codigocliente", pscConnection);
			cmdcuentascredito.Parameters.Add("codigocliente", PgSqlType.VarChar).Value = pclientecredito.CodigoCliente;
			Devart.Data.PostgreSql.PgSqlDataReader drcuentascredito = cmdcuentascredito.ExecuteReader();
			string scuentacredito = "";
			System.Data.DataTable dtCuentasCreditoConSaldoVencido = new DataTable("dt");
			dtCuentasCreditoConSaldoVencido.Rows.Clear();
			dtCuentasCreditoConSaldoVencido.Columns.Clear();
			dtCuentasCreditoConSaldoVencido.Columns.Add("cuentacredito");
			int iquitarfilas = 0;
			object[] ob = {""};
			while (drcuentascredito.Read())
			{
				scuentacredito = drcuentascredito.GetString(0);
				if (pclientecredito.SaldoVencido_(scuentacredito))
				{
					iquitarfilas = iquitarfilas + 1;
					ob[0] = scuentacredito;
					dtCuentasCreditoConSaldoVencido.Rows.Add(ob);
				}
			}

			drcuentascredito.Close();
			if (iquitarfilas > 0)
			{
				return "El cliente " + pclientecredito.Nombre + " tiene Saldos Vencidos!";
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// The balance is the sum of charges minus the sum of credits over the account's movements.
		/// </summary>
		private bool ExcedioLimiteCredito(ClienteCredito cuentacredito, decimal totalfactura)
		{
			Devart.Data.PostgreSql.PgSqlCommand cmdcreditos = new Devart.Data.PostgreSql.PgSqlCommand(
				"select sum(movcli.cargo)- sum(movcli.credito) as saldo from public.movimientosclientes movcli where movcli.cuentacredito = :cuentacredito ",
				pscConnection);
			cmdcreditos.Parameters.Add("cuentacredito", PgSqlType.VarChar).Value = cuentacredito.CuentaCredito;
			try
			{
				// A limit of 0 means no limit. Any query or conversion error counts as not exceeded,
				// and a NULL sum from an account with no movements counts as a balance of 0.
				if (cuentacredito.LimiteCredito == 0)
				{
					return false;
				}

				object saldo = cmdcreditos.ExecuteScalar();
				// For example, a balance of 800 plus a sale of 300 gives 1100, which exceeds a
				// limit of 1000. The same sale against a limit of 1100 does not exceed it, because
				// the comparison is strict.
				decimal saldomasventa = (saldo == null || saldo == DBNull.Value ? 0 : Convert.ToDecimal(saldo)) + totalfactura;
				if (saldomasventa > cuentacredito.LimiteCredito)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// Shows the given message as an error alert. The rollback of the transaction itself is
		/// done by the caller before this is called.
		/// </summary>
		private void FacturaRollback(Galnelin.Core.Factura fFactura, Galnelin.Core.ComisionVendedor cvComision,
			Galnelin.Core.ComisionMecanico cmComision, Galnelin.Core.Cotizacion cCotizacion, string sMessage)
		{
			AlertasSistema.Error(sMessage);
		}
	}
}
