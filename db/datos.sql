-- Rows the program needs to start: the branch of the settings and its city.

insert into ciudades (codigociudad, descripcion) values ('01', 'San Pedro Sula');
insert into sucursales (numsucursal, descripcion, codigociudad) values ('01', 'Sucursal Central', '01');

-- The start user's authorization levels in the branch: 15 annuls mechanic commissions.
insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('0001', '01', 15);

-- The start user's employee row and the salesperson categories.
insert into planilla.empleados (codigoempleado, primernombre, primerapellido, sucursal) values ('0001', 'Administrador', 'Sistema', '01');
insert into planilla.categorias_vendedores (descripcion) values ('Asesor Junior'), ('Asesor'), ('Asesor Senior');

-- Documents and voiding: the start user authorizes exchanges/returns and pre-voids (level 12); the reasons.
insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('0001', '01', 12);
insert into motivos_cd (descripcion, preanula_factura) values ('PRODUCTO DEFECTUOSO', false), ('PRODUCTO EQUIVOCADO', false),
	('ERROR EN LA FACTURA', true), ('EL CLIENTE DESISTIO DE LA COMPRA', true), ('OTROS', true);

-- Classic billing: the branch's currency (prices are kept in it, so the rate is 1), the tax rates, products with
-- price and stock, a walk-in customer (listed last), a customer with a credit account, the start user as the branch's
-- seller, the discounts clerks may give and the seller commission rates.
insert into monedas (codigomoneda, descripcion, tasacambio) values (1, 'Lempira', 1);
insert into utilitarios (impuestosobreventas, impuestosobrecomisiones, comisiontarjetascredito) values (0.15, 0.10, 0.05);
insert into productos (codigoproducto, descripcion) values ('FIL-001', 'FILTRO DE ACEITE'), ('BUJ-002', 'BUJIA DE IRIDIO'),
	('ACE-003', 'ACEITE 20W50 GALON');
insert into inventarios (codigoproducto, sucursal, existencia, precioventa, precioflota, preciomayorista) values
	('FIL-001', '01', 50, 150, 140, 130), ('BUJ-002', '01', 100, 95, 90, 85), ('ACE-003', '01', 40, 520, 500, 480);
insert into clientes (codigocliente, primernombre, primerapellido, telefono1) values ('2000', 'Transportes', 'Rápidos', '2550-1000'),
	('9999', 'Cliente', 'de Tienda', '');
insert into clientescredito (cuentacredito, codigocliente, nombre, codigociudad, telefono1) values ('CR-2000', '2000', 'TRANSPORTES RAPIDOS S.A.', '01', '2550-1000');
insert into vendedores (codigovendedor, nombre, sucursal, fechaingreso, codigoempleado) values ('01-01', 'Administrador Sistema', '01', now(), '0001');
insert into descuentospermitidos (tipofacturacion, tipopago, porcentaje) values ('Detallista', 'Efectivo', 10), ('Detallista', 'Cheque', 5),
	('Detallista', 'TarjetaCredito', 0), ('Flota', 'Efectivo', 5), ('Flota', 'Cheque', 5), ('Flota', 'TarjetaCredito', 0),
	('Mayorista', 'Efectivo', 3), ('Mayorista', 'Cheque', 3), ('Mayorista', 'TarjetaCredito', 0);
insert into porcentajescomisionvendedor (sucursal, tipofacturacion, tipofactura, porcentaje) values ('01', 'Detallista', 1, 2), ('01', 'Detallista', 2, 1.5),
	('01', 'Flota', 1, 1.5), ('01', 'Flota', 2, 1), ('01', 'Mayorista', 1, 1), ('01', 'Mayorista', 2, 0.5);

-- Invoice-line grid and exchange/return: the branch's credit-note booklet.
insert into talonarios_fiscales (sucursal, talonario, prefijo, cai, rango_inicio, rango_fin, siguiente, fecha_limite_autorizacion)
	values ('01', 2, '000-001-03-', 'CAI-NC-0001', 1, 99999999, 1, '2099-12-31');
insert into tipo_documento_cliente (tipo_documento_id, descripcion) values (1, 'Cédula'), (2, 'RTN');

-- New billing screen: the PIN as a third kind of identification; the cash customer it bills a walk-in to.
insert into tipo_documento_cliente (tipo_documento_id, descripcion) values (3, 'PIN');
insert into clientes (codigocliente, primernombre, primerapellido) values ('99X-99', 'Cliente', 'Contado');

-- Expo quick sale: the branch's cash register, the cash customer and the loyalty customer the sale is billed to.
insert into caja (nombrecaja, sucursal) values ('CAJA01', '01');
insert into lealtad.clientes (nombres, apellido1, tipo_cliente) values ('CONSUMIDOR', 'FINAL', 1);
