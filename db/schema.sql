-- Tables and functions the program names, in their plainest working form.

create table ciudades (
	codigociudad varchar(4) primary key,
	descripcion varchar(60) not null
);

create table sucursales (
	numsucursal varchar(3) primary key,
	descripcion varchar(60) not null,
	codigociudad varchar(4) not null references ciudades
);

create table mecanicos (
	codigomecanico varchar(10) primary key,
	nombre varchar(100) not null,
	fechaingreso timestamp not null,
	identidad varchar(20),
	rtn varchar(20),
	direccion varchar(250),
	telefono varchar(20),
	celular varchar(20),
	nombretaller varchar(100),
	fechanacimiento date not null,
	codigociudad varchar(4) not null references ciudades,
	activo boolean not null default true
);

-- Authorization levels of an employee (username = employee code) in a branch.
create table autorizaciones_sistema (
	username varchar(10) not null,
	sucursal varchar(3) not null references sucursales,
	nivelautorizacion int not null,
	fechainicioautorizacion date not null default current_date,
	fechacaducidadautorizacion date,
	primary key (username, sucursal, nivelautorizacion)
);

-- Commissions, reports and reprints

create schema funciones;

-- Products by family, category, class and subclass.
create table productos (
	codigoproducto varchar(20) primary key,
	descripcion varchar(100) not null,
	codigofamilia varchar(10),
	codigocategoria varchar(10),
	codigoclase varchar(10),
	codigosubclase varchar(10)
);

-- Invoices; tipofactura 1 = cash, 2 = credit.
create table facturas (
	numerofactura varchar(20) not null,
	sucursal varchar(3) not null references sucursales,
	tipofactura int not null default 1,
	fechaemision timestamp not null default now(),
	codigocliente varchar(20),
	cuentacredito varchar(20),
	nombrecliente varchar(100),
	subtotal numeric(14,2) not null default 0,
	descuento numeric(14,2) not null default 0,
	impuesto numeric(14,2) not null default 0,
	total numeric(14,2) not null default 0,
	nula boolean not null default false,
	procesadocontablemente boolean not null default false,
	ticketid int,
	es_ccp boolean not null default false,
	primary key (numerofactura, sucursal)
);

-- Invoice lines; comisionmecanico is the mechanic's commission rate on the line, in percent.
create table facturasdetalle (
	numerotransaccion serial primary key,
	numerofactura varchar(20) not null,
	sucursal varchar(3) not null,
	codigoproducto varchar(20) not null,
	descripcion varchar(100),
	cantidad numeric(12,2) not null,
	precioventa numeric(14,2) not null,
	descuento numeric(14,2) not null default 0,
	comisionvendedor numeric(6,2) not null default 0,
	comisionmecanico numeric(6,2) not null default 0,
	foreign key (numerofactura, sucursal) references facturas
);

create table cotizaciones (
	numerocotizacion varchar(20) not null,
	sucursal varchar(3) not null references sucursales,
	fechaemision timestamp not null default now(),
	codigocliente varchar(20),
	cuentacredito varchar(20),
	nombrecliente varchar(100),
	total numeric(14,2) not null default 0,
	ticketid int,
	primary key (numerocotizacion, sucursal)
);

create table cotizacionesdetalle (
	numerotransaccion serial primary key,
	numerocotizacion varchar(20) not null,
	sucursal varchar(3) not null,
	codigoproducto varchar(20) not null,
	descripcion varchar(100),
	cantidad numeric(12,2) not null,
	precioventa numeric(14,2) not null,
	descuento numeric(14,2) not null default 0,
	foreign key (numerocotizacion, sucursal) references cotizaciones
);

-- Charges (cargo) and payments (credito) on customers' credit accounts; numerodocumentoref is the invoice, whose charge is
-- tipodocumento FACT (cancelled by its void's ANU, of the opposite cargo).
create table movimientosclientes (
	numerotransaccion serial primary key,
	sucursal varchar(3) not null,
	numerodocumento varchar(20),
	numerodocumentoref varchar(20),
	tipodocumento varchar(4),
	cuentacredito varchar(20) not null,
	cargo numeric(14,2) not null default 0,
	credito numeric(14,2) not null default 0,
	numeroorden varchar(20)
);

-- Exchanges and returns of an invoice (numerodocumentoref).
create table cambiosdevoluciones (
	numerodocumento varchar(20) not null,
	sucursal varchar(3) not null references sucursales,
	numerodocumentoref varchar(20),
	fechaemision timestamp not null default now(),
	nombrecliente varchar(100),
	subtotal numeric(14,2) not null default 0,
	descuento numeric(14,2) not null default 0,
	impuesto numeric(14,2) not null default 0,
	total numeric(14,2) not null default 0,
	nula boolean not null default false,
	procesadocontablemente boolean not null default false,
	primary key (numerodocumento, sucursal)
);

-- Lines of an exchange/return; tipotransaccion tells a returned line from one taken in exchange.
create table cambiosdevolucionesdetalle (
	numerotransaccion serial primary key,
	numerodocumento varchar(20) not null,
	sucursal varchar(3) not null,
	codigoproducto varchar(20) not null,
	descripcion varchar(100),
	cantidad numeric(12,2) not null,
	precioventa numeric(14,2) not null,
	descuento numeric(14,2) not null default 0,
	tipotransaccion char(1) not null,
	foreign key (numerodocumento, sucursal) references cambiosdevoluciones
);

-- The mechanic's commission on an invoice (numerofactura) or an exchange/return ("CD" + number); numerodocumento
-- is the voucher's own number. The screens read the first columns by position.
create sequence comisionmecanicos_numerodocumento_seq;
create table comisionmecanicos (
	numerodocumento varchar(20) not null default nextval('comisionmecanicos_numerodocumento_seq')::text,
	numerofactura varchar(22) primary key,
	codigomecanico varchar(10) not null references mecanicos,
	fecha timestamp not null default now(),
	comision numeric(14,2) not null default 0,
	pendiente boolean not null default true,
	pagado boolean not null default false,
	fechapagado timestamp,
	nula boolean not null default false,
	sucursal varchar(3) not null
);

-- Customer banners: query lists the customer ids of each banner.
create table facturas_banners (
	id_banner int primary key,
	query text not null
);

-- The mechanic's commission on an invoice of the branch: the sum of each line's net amount by its rate. The row
-- is created, or its mechanic and amount rewritten while it is unpaid; returns the commission.
create function funciones.generar_comision_mecanico(cnumerodocumento varchar, csucursal char, vmecanico varchar) returns numeric as $$
declare
	nComision numeric;
begin
	if not exists (select 1 from facturas where numerofactura = cnumerodocumento and sucursal = csucursal) then
		raise exception 'La factura % no existe', cnumerodocumento;
	end if;
	select coalesce(sum(round((cantidad * precioventa - descuento) * comisionmecanico / 100, 2)), 0) into nComision
		from facturasdetalle where numerofactura = cnumerodocumento and sucursal = csucursal;
	insert into comisionmecanicos (numerofactura, codigomecanico, comision, sucursal)
		values (cnumerodocumento, vmecanico, nComision, csucursal)
		on conflict (numerofactura) do update set codigomecanico = excluded.codigomecanico, comision = excluded.comision,
			nula = false, fecha = now()
		where not comisionmecanicos.pagado;
	return nComision;
end;
$$ language plpgsql;

-- Recomputes from the invoice lines the unpaid commissions of the branch's invoices numbered from numerofactura1
-- to numerofactura2; returns their total.
create function funciones.generar_comisiones(numerofactura1 varchar, numerofactura2 varchar, sucursal char) returns numeric as $$
declare
	nTotal numeric;
begin
	if not exists (select 1 from facturas f where f.numerofactura between numerofactura1 and numerofactura2 and f.sucursal = $3) then
		raise exception 'No existe la factura %', numerofactura1;
	end if;
	update comisionmecanicos cm set comision = (select coalesce(sum(round((d.cantidad * d.precioventa - d.descuento) * d.comisionmecanico / 100, 2)), 0)
			from facturasdetalle d where d.numerofactura = cm.numerofactura and d.sucursal = cm.sucursal)
		where cm.numerofactura between numerofactura1 and numerofactura2 and cm.sucursal = $3 and not cm.pagado and not cm.nula;
	select coalesce(sum(comision), 0) into nTotal from comisionmecanicos cm
		where cm.numerofactura between numerofactura1 and numerofactura2 and cm.sucursal = $3;
	return nTotal;
end;
$$ language plpgsql;

-- Mechanics and salespeople.
create schema planilla;

create table vendedores (
	codigovendedor varchar(10) primary key,
	nombre varchar(100) not null,
	sucursal varchar(3) not null references sucursales,
	fechaingreso timestamp not null,
	identidad varchar(20),
	sueldobase numeric(12,2) not null default 0,
	codigoempleado varchar(10),
	es_vendedor_virtual boolean not null default false,
	activo boolean not null default true
);

create table planilla.empleados (
	codigoempleado varchar(10) primary key,
	primernombre varchar(40) not null,
	primerapellido varchar(40) not null,
	sucursal varchar(3) not null references sucursales,
	codigoempresa varchar(2) not null default '01',
	codigovendedor varchar(10)
);

create table planilla.categorias_vendedores (
	id_categoria serial primary key,
	descripcion varchar(60) not null
);

-- The category of each salesperson.
create table vendedoresmecanicos (
	codigovendedor varchar(10) primary key references vendedores,
	id_categoria int references planilla.categorias_vendedores
);

-- Grants (autorizado) or takes away (not autorizado) an authorization level of an employee in a branch.
create function sp_postear_autorizacion_empleado(p_codigoempleado varchar, p_sucursal varchar, p_nivelautorizacion int, p_autorizado boolean)
returns void as $$
	delete from autorizaciones_sistema
	where username = p_codigoempleado and sucursal = p_sucursal and nivelautorizacion = p_nivelautorizacion and not p_autorizado;
	insert into autorizaciones_sistema (username, sucursal, nivelautorizacion)
	select p_codigoempleado, p_sucursal, p_nivelautorizacion where p_autorizado
	on conflict (username, sucursal, nivelautorizacion) do update set fechacaducidadautorizacion = null;
$$ language sql;

-- The salespeople of a branch (all branches when null), only the active ones where asked.
create function ft_carga_vendedores_mant_de_vendedores(p_sucursal varchar, p_mostrar_activos boolean)
returns table (codigo varchar, nombre varchar, sucursal varchar, activo boolean) as $$
	select v.codigovendedor, v.nombre, v.sucursal, v.activo from vendedores v
	where (p_sucursal is null or v.sucursal = p_sucursal) and (v.activo or not p_mostrar_activos)
	order by v.codigovendedor;
$$ language sql stable;

create function ft_cargar_sucursales_mant_vendedores_mecanicos()
returns table (codigo varchar, descripcion varchar) as $$
	select s.numsucursal, s.descripcion from sucursales s order by s.numsucursal;
$$ language sql stable;

create function planilla.ft_view_categorias_vendedores()
returns table (descripcion varchar, id_categoria int) as $$
	select c.descripcion, c.id_categoria from planilla.categorias_vendedores c order by c.id_categoria;
$$ language sql stable;

create function planilla.ft_mant_actualiza_categoria_vendedor(p_codigovendedor varchar, p_categoria int)
returns void as $$
	insert into vendedoresmecanicos (codigovendedor, id_categoria) values (p_codigovendedor, p_categoria)
	on conflict (codigovendedor) do update set id_categoria = excluded.id_categoria;
$$ language sql;

-- Documents and voiding

create schema lealtad;
create schema taller;
create schema mayoreo;

-- The sales tax of each branch, in percent.
alter table sucursales add column impuesto numeric(5,2) not null default 15;

-- Invoices: the journal (numeropartida) they were posted in, the credit-note flag, pending and released, the
-- workshop's work order (0 for none), loyalty points earned for the expert or exclusive customer, paid at the cash desk.
alter table facturas
	add column nc boolean not null default false,
	add column numeropartida int,
	add column facturapendiente boolean not null default false,
	add column fechafacturaliberada timestamp,
	add column tipofacturacion varchar(20),
	add column ordentrabajoid int not null default 0,
	add column correlativo_generado boolean not null default false,
	add column cliente_experto_id int not null default 0,
	add column cliente_exclusivo_id int not null default 0,
	add column pagadaencaja boolean not null default false;

alter table cambiosdevoluciones
	add column numeropartida int,
	add column cdpendiente boolean not null default false,
	add column fechacdliberado timestamp,
	add column tipofacturacion varchar(20);

-- A commission not paid, or taken back, carries 1800-01-01 as its dates; comisionbackup keeps the amount taken back.
alter table comisionmecanicos
	alter column fechapagado set default '1800-01-01',
	add column comisionbackup numeric(14,2) not null default 0;

-- The documents are searched by words that may be part of their date.
create function fecha_como_texto_like(timestamp, varchar) returns boolean as $$
	select $1::text like $2;
$$ language sql immutable;
create operator ~~ (leftarg = timestamp, rightarg = varchar, function = fecha_como_texto_like);

-- The employees' passwords (username = employee code), in Base64.
create table usuarios_sistema (
	username varchar(10) primary key,
	password varchar(100) not null
);

-- Reasons to authorize an exchange/return; preanula_factura marks those that also pre-void an invoice.
create table motivos_cd (
	id serial primary key,
	descripcion varchar(100) not null,
	preanula_factura boolean not null default false
);

-- Invoices marked to be voided, with the reason and the employee who authorized it.
create table facturas_preanuladas (
	numerofactura varchar(20) not null,
	sucursal varchar(3) not null,
	motivoid int not null references motivos_cd,
	observaciones varchar(250),
	codigoempleadoautoriza varchar(10) not null,
	fecha timestamp not null default now(),
	primary key (numerofactura, sucursal),
	foreign key (numerofactura, sucursal) references facturas on delete cascade
);

-- The employees who may authorize exchanges/returns (level 12) in the branch today.
create function ft_carga_empleados_autoriza_cd(p_sucursal varchar) returns table (codigoempleado varchar, nombre varchar) as $$
	select e.codigoempleado, (e.primernombre || ' ' || e.primerapellido)::varchar from planilla.empleados e
	join autorizaciones_sistema a on a.username = e.codigoempleado and a.sucursal = p_sucursal and a.nivelautorizacion = 12
		and current_date >= a.fechainicioautorizacion and (a.fechacaducidadautorizacion is null or current_date <= a.fechacaducidadautorizacion)
	order by 2;
$$ language sql stable;

create function ft_cargar_motivos_cd() returns table (id int, descripcion varchar) as $$
	select m.id, m.descripcion from motivos_cd m order by m.id;
$$ language sql stable;

create function ft_cargar_detalle_motivos_pre_anular_factura() returns table (id int, descripcion varchar) as $$
	select m.id, m.descripcion from motivos_cd m where m.preanula_factura order by m.id;
$$ language sql stable;

-- Whether the mechanic's commission on the invoice (or "CD" + number) was paid.
create function v2_dev_true_comision_pagada(p_numero varchar) returns boolean as $$
	select exists (select 1 from comisionmecanicos cm where cm.numerofactura = p_numero and cm.pagado and not cm.nula);
$$ language sql stable;

-- The customer's name and the invoice of an exchange/return, as 'name*invoice'.
create function funciones.nombre_cliente_sp(p_numerodocumento varchar, p_sucursal char) returns text as $$
	select coalesce(c.nombrecliente, '') || '*' || c.numerodocumentoref from cambiosdevoluciones c
	where c.numerodocumento = p_numerodocumento and c.sucursal = p_sucursal;
$$ language sql stable;

-- Voids an exchange/return not posted to accounting; returns the number of documents voided (0 or 1).
create function anular_cambio_devolucion(cnumerodocumento char, csucursal char) returns integer as $$
declare
	nAnulados integer;
begin
	update cambiosdevoluciones set nula = true
	where numerodocumento = trim(cnumerodocumento) and sucursal = trim(csucursal) and not nula and not procesadocontablemente;
	get diagnostics nAnulados = row_count;
	return nAnulados;
end;
$$ language plpgsql;

-- Raffle tickets given with an invoice.
create table lealtad.boletos (
	boletoid serial primary key,
	numerofactura varchar(20) not null,
	clienteid int not null,
	anulado boolean not null default false
);

-- Voids the raffle tickets of the invoice; true when it had any.
create function lealtad.sp_anular_boletos(p_numero_factura varchar) returns boolean as $$
begin
	update lealtad.boletos set anulado = true where numerofactura = p_numero_factura and not anulado;
	return found;
end;
$$ language plpgsql;

-- Loyalty points given to (positive) or taken from (negative) a customer for a document.
create table lealtad.movimientos_puntos (
	movimientoid serial primary key,
	clienteid int not null,
	numerodocumento varchar(20) not null,
	tipodocumento varchar(20) not null,
	concepto varchar(40) not null,
	puntos int not null,
	descripcion varchar(100),
	sucursal varchar(3) not null,
	fecha timestamp not null default now()
);

-- The products of a workshop work order, and the invoice they were billed on.
create table taller.ordentrabajodetalle (
	numerotransaccion serial primary key,
	ordentrabajoid int not null,
	codigoproducto varchar(20) not null,
	cantidad numeric(12,2) not null,
	numerofactura varchar(20),
	sucursal varchar(3)
);

-- Whether products billed on the invoice are still on the work order.
create function taller.sp_factura_anular_esta_en_ordentrabajodetalle(p_numerofactura varchar, p_sucursal varchar, p_otid int) returns boolean as $$
	select exists (select 1 from taller.ordentrabajodetalle d
		where d.ordentrabajoid = p_otid and d.numerofactura = p_numerofactura and d.sucursal = p_sucursal);
$$ language sql stable;

-- The wholesale branch's invoices.
create table mayoreo.facturas (
	numerofactura varchar(20) not null,
	sucursal varchar(3) not null,
	total numeric(14,2) not null default 0,
	primary key (numerofactura, sucursal)
);

-- Takes a voided invoice out of the wholesale records.
create function mayoreo.sp_procedimiento_anulacion_factura(p_numerofactura varchar, p_sucursal varchar) returns void as $$
	delete from mayoreo.facturas where numerofactura = p_numerofactura and sucursal = p_sucursal;
$$ language sql;

-- Classic billing

-- Currencies: tasacambio is what one unit of the base currency (the one prices are kept in) is worth in this one;
-- each branch bills in its own.
create table monedas (
	codigomoneda int primary key,
	descripcion varchar(40) not null,
	tasacambio numeric(12,4) not null default 1
);
alter table sucursales add column codigomoneda int not null default 1;

-- Rates as fractions: sales tax, tax withheld on commissions, surcharge on card payments.
create table utilitarios (
	impuestosobreventas numeric(6,4) not null,
	impuestosobrecomisiones numeric(6,4) not null,
	comisiontarjetascredito numeric(6,4) not null
);

-- Stock and prices (base currency) of each product in each branch; preciooferta 0 is no offer.
create table inventarios (
	codigoproducto varchar(20) not null references productos,
	sucursal varchar(3) not null references sucursales,
	existencia numeric(12,2) not null default 0,
	precioventa numeric(14,2) not null default 0,
	precioflota numeric(14,2) not null default 0,
	preciomayorista numeric(14,2) not null default 0,
	preciooferta numeric(14,2) not null default 0,
	primary key (codigoproducto, sucursal)
);

-- What each document took out of (negative) or put into the stock of a branch: FAC an invoice, ANU its void, C/D an
-- exchange/return.
create table movimientosinventario (
	numerotransaccion serial primary key,
	sucursal varchar(3) not null,
	codigoproducto varchar(20) not null,
	tipodocumento varchar(4) not null,
	numerodocumento varchar(20) not null,
	cantidad numeric(12,2) not null,
	fecha timestamp not null default now()
);

-- The greatest discount, in percent of the price, a clerk may give by billing type and payment type.
create table descuentospermitidos (
	tipofacturacion varchar(20) not null,
	tipopago varchar(20) not null,
	porcentaje numeric(5,2) not null,
	primary key (tipofacturacion, tipopago)
);

-- The last number given to each kind of document of a branch (FAC invoice, COT quote).
create table correlativos (
	sucursal varchar(3) not null references sucursales,
	tipodocumento varchar(4) not null,
	ultimo int not null default 0,
	primary key (sucursal, tipodocumento)
);

create table clientes (
	codigocliente varchar(20) primary key,
	primernombre varchar(40) not null,
	segundonombre varchar(40) not null default '',
	primerapellido varchar(40) not null default '',
	segundoapellido varchar(40) not null default '',
	telefono1 varchar(20) not null default '',
	telefono2 varchar(20) not null default '',
	fax varchar(20) not null default '',
	celular varchar(20) not null default '',
	correoelectronico varchar(60) not null default '',
	activo boolean not null default true
);

-- A customer's credit account, in the city it may be billed in.
create table clientescredito (
	cuentacredito varchar(20) primary key,
	codigocliente varchar(20) not null references clientes,
	nombre varchar(100) not null,
	codigociudad varchar(4) not null references ciudades,
	telefono1 varchar(20) not null default '',
	telefono2 varchar(20) not null default '',
	fax varchar(20) not null default '',
	telefono3 varchar(20) not null default '',
	activo boolean not null default true
);

-- A charge is due on fechavencimiento.
alter table movimientosclientes
	add column fecha timestamp not null default now(),
	add column fechavencimiento date;

create function ft_get_nombres_clientes_activos() returns table (codigo varchar, nombre varchar) as $$
	select c.codigocliente, trim(c.primernombre || ' ' || c.segundonombre || ' ' || c.primerapellido || ' ' || c.segundoapellido)::varchar
	from clientes c where c.activo order by c.codigocliente;
$$ language sql stable;

create function ft_get_clientescredito_by_codigociudad(p_codigociudad varchar) returns table (cuenta varchar, nombre varchar) as $$
	select cc.cuentacredito, cc.nombre from clientescredito cc where cc.activo and cc.codigociudad = p_codigociudad order by cc.cuentacredito;
$$ language sql stable;

-- The mechanic's commission rate in percent; the commission's due date (far off while a credit invoice is unpaid).
alter table mecanicos add column comision numeric(5,2) not null default 0;
alter table comisionmecanicos
	add column fechavencimiento timestamp,
	add column credito boolean not null default false;

-- The seller's commission rate in percent on the sales of a branch, by billing type and invoice type (1 cash, 2 credit).
create table porcentajescomisionvendedor (
	sucursal varchar(3) not null references sucursales,
	tipofacturacion varchar(20) not null,
	tipofactura int not null,
	porcentaje numeric(5,2) not null,
	primary key (sucursal, tipofacturacion, tipofactura)
);

-- The seller's commission on an invoice.
create table comisionvendedores (
	numerodocumento serial primary key,
	numerofactura varchar(20) not null,
	sucursal varchar(3) not null,
	codigovendedor varchar(10) not null references vendedores,
	fecha timestamp not null default now(),
	fechavencimiento timestamp not null,
	comision numeric(14,2) not null default 0,
	credito boolean not null default false,
	pagado boolean not null default false
);

-- Invoices: purchase and work orders, exemption card and document, credit days and due date, the quote billed,
-- the customer's contact data and the payment type (1 cash, 2 cheque, 3 card).
alter table facturas
	add column ordencompra varchar(20) not null default '',
	add column ordentrabajo varchar(20) not null default '',
	add column carnetexoneracion varchar(20) not null default '',
	add column tipodocumentoexonerado varchar(30) not null default 'NoAplica',
	add column diascredito int not null default 0,
	add column fechavencimiento timestamp,
	add column numerocotizacion varchar(20) not null default '',
	add column observaciones varchar(250) not null default '',
	add column atencion varchar(100) not null default '',
	add column formapago int not null default 1,
	add column telefono1 varchar(20) not null default '',
	add column telefono2 varchar(20) not null default '',
	add column fax varchar(20) not null default '',
	add column celular varchar(20) not null default '',
	add column correoelectronico varchar(60) not null default '';

-- Quotes: as invoices, with the seller, a due date and whether it was billed; the lines' discount is per unit.
alter table cotizaciones
	add column tipofactura int not null default 1,
	add column carnetexoneracion varchar(20) not null default '',
	add column fechavencimiento timestamp,
	add column subtotal numeric(14,2) not null default 0,
	add column descuento numeric(14,2) not null default 0,
	add column impuesto numeric(14,2) not null default 0,
	add column observaciones varchar(250) not null default '',
	add column atencion varchar(100) not null default '',
	add column codigovendedor varchar(10) not null default '',
	add column formapago int not null default 1,
	add column telefono1 varchar(20) not null default '',
	add column telefono2 varchar(20) not null default '',
	add column fax varchar(20) not null default '',
	add column celular varchar(20) not null default '',
	add column correoelectronico varchar(60) not null default '',
	add column facturada boolean not null default false,
	add column tipofacturacion varchar(20);

-- The employee's permissions, one flag (0/1) per position, as ValidacionFormulario.Permisos builds them.
alter table usuarios_sistema add column permisos varchar(8) not null default '00000000';

-- Invoice-line grid and exchange/return

-- Loyalty promotions in force from fecha_inicio to fecha_fin (open when null) at a branch (every branch when null)
-- for a loyalty customer (every customer when null); tipo_promocion: 1 liquidation (cost plus margin), 2 % over the
-- offer price, 3 % discount, 4 buy X take Y, 10 outlet.
create table lealtad.promociones (
	promocionid serial primary key,
	descripcion varchar(100) not null,
	tipo_promocion int not null,
	sucursal varchar(3),
	clienteid int,
	activa boolean not null default true,
	fecha_inicio date not null default current_date,
	fecha_fin date,
	es_excluyente boolean not null default false,
	aplica_cualquier_forma_pago boolean not null default true,
	compre_x_unidades int not null default 0,
	lleve_y_unidades int not null default 0,
	porcentaje_utilidad_adicional numeric(6,2) not null default 0,
	porcentaje_sobre_precio_oferta numeric(6,2) not null default 0,
	porcentaje_descuento_unidades_lleva numeric(6,2) not null default 0,
	porcentaje_descuento numeric(6,2) not null default 0
);

create table lealtad.promociones_productos (
	promocionid int not null references lealtad.promociones,
	codigoproducto varchar(20) not null,
	primary key (promocionid, codigoproducto)
);

-- Lot promotions: buying a multiple of multiplo_x units of the products query_productos lists gives porcentaje off.
create table lealtad.promocion_compre_multiplo_x_a_y_descuento (
	promo_por_lote_id serial primary key,
	descripcion varchar(100) not null,
	multiplo_x int not null,
	porcentaje numeric(6,2) not null,
	fecha_inicio timestamp not null default now(),
	fecha_fin timestamp,
	query_productos text not null,
	excluyente boolean not null default false,
	activa boolean not null default true
);

-- The branches where a lot promotion runs.
create table lealtad.promocion_lote_sucursales (
	promo_por_lote_id int not null references lealtad.promocion_compre_multiplo_x_a_y_descuento,
	sucursal varchar(3) not null,
	primary key (promo_por_lote_id, sucursal)
);

create function lealtad.sp_recuperar_registro_promo(p_promo_id int)
	returns table (descripcion varchar, multiplo int, porcentaje numeric, fecha_inicio timestamp, fecha_fin timestamp,
		query_productos text, promo_por_lote_id int, excluyente boolean) as $$
	select p.descripcion, p.multiplo_x, p.porcentaje, p.fecha_inicio, coalesce(p.fecha_fin, '9999-12-31'), p.query_productos,
		p.promo_por_lote_id, p.excluyente
	from lealtad.promocion_compre_multiplo_x_a_y_descuento p where p.promo_por_lote_id = p_promo_id;
$$ language sql;

create function lealtad.ft_verifica_sucursal_promo_por_lote_activa(p_sucursal varchar, p_promo_id int) returns boolean as $$
	select exists (select 1 from lealtad.promocion_compre_multiplo_x_a_y_descuento p
		join lealtad.promocion_lote_sucursales s on s.promo_por_lote_id = p.promo_por_lote_id
		where p.promo_por_lote_id = p_promo_id and s.sucursal = p_sucursal and p.activa);
$$ language sql;

-- The promotions applied on an invoice; tipo_promocion: 1 loyalty, 2 combo (F3), 3 special offer (F3), 4 lot.
create table facturas_promos_aplicadas (
	numerofactura varchar(20) not null,
	promocion_id varchar(20) not null,
	tipo_promocion int not null
);

create function sp_insert_encabezado_factura_promos_aplicadas(p_numero_factura varchar, p_promocion_id varchar, p_tipo_promocion int)
	returns boolean as $$
	insert into facturas_promos_aplicadas values (p_numero_factura, p_promocion_id, p_tipo_promocion);
	select true;
$$ language sql;

-- The cost of a special product on a sales line (numerotransaccion of an invoice or exchange/return line).
create table kardex (
	numerotransaccion int not null,
	sucursal varchar(3) not null,
	codigoproducto varchar(20) not null,
	costo_producto_especial numeric(14,2) not null default 0,
	primary key (numerotransaccion, sucursal)
);

-- Credit notes given for goods returned; tiponota 1 = return, estado 1 = in force.
create table notascredito (
	numeronota varchar(20) primary key,
	sucursal varchar(3) not null references sucursales,
	rtn varchar(20),
	fechaemision timestamp not null,
	total numeric(14,2) not null,
	tiponota int not null,
	numerodocumentoref varchar(20),
	nombrecliente varchar(100),
	identidad varchar(20),
	estado int not null,
	impuesto numeric(14,2) not null default 0,
	numerofactura varchar(20),
	numerocambiodevolucion varchar(20),
	cai varchar(50),
	fecha_limite_autorizacion timestamp,
	rango_autorizado_inicio varchar(20),
	rango_autorizado_fin varchar(20)
);

create table notascreditodetalle (
	numeronota varchar(20) not null references notascredito,
	codigoproducto varchar(20) not null,
	cantidad int not null,
	descuento numeric(14,2) not null default 0,
	precioventa numeric(14,2) not null
);

-- Customer-account movements: the reason of each one (motivo), sharing its transaction number.
create table conceptos (
	numerotransaccion int not null,
	numerodocumento varchar(20),
	sucursal varchar(3) not null,
	numerodocumentoref varchar(20),
	motivo varchar(100),
	monto numeric(14,2) not null,
	tipotransaccion varchar(1)
);

alter table movimientosclientes
	add column fechaemision timestamp,
	add column fechaultimopago timestamp,
	add column tipodocumentoref varchar(4);

-- The fiscal booklets of a branch; talonario 1 = invoices, 2 = credit notes. The numbers run from rango_inicio to
-- rango_fin under the authorization code (cai) until fecha_limite_autorizacion.
create table talonarios_fiscales (
	sucursal varchar(3) not null references sucursales,
	talonario int not null,
	prefijo varchar(20) not null,
	cai varchar(50) not null,
	rango_inicio int not null,
	rango_fin int not null,
	siguiente int not null,
	fecha_limite_autorizacion date not null,
	primary key (sucursal, talonario)
);

-- Hands out the booklet's next fiscal number, as prefix plus eight digits.
create function sp_generar_correlativo_fiscal(p_sucursal varchar, p_talonario int)
	returns table (correlativo varchar, cai varchar, fecha_limite_autorizacion timestamp, rango_inicio varchar, rango_fin varchar) as $$
declare
	t talonarios_fiscales;
begin
	update talonarios_fiscales tf set siguiente = tf.siguiente + 1 where tf.sucursal = p_sucursal and tf.talonario = p_talonario
		returning * into t;
	if t is null or t.siguiente - 1 > t.rango_fin or t.fecha_limite_autorizacion < current_date then
		raise exception 'No hay numeros fiscales autorizados para la sucursal %', p_sucursal;
	end if;
	return query select (t.prefijo || lpad((t.siguiente - 1)::text, 8, '0'))::varchar, t.cai, t.fecha_limite_autorizacion::timestamp,
		(t.prefijo || lpad(t.rango_inicio::text, 8, '0'))::varchar, (t.prefijo || lpad(t.rango_fin::text, 8, '0'))::varchar;
end;
$$ language plpgsql;

-- Special price lists agreed with a customer (cliente = customer code).
create table tipo_precio (
	codigotipoprecio serial primary key,
	descripcion varchar(100) not null,
	cliente varchar(20) not null
);

-- Extra-financing plans of a branch: an issuer's interest rate (percent) over a number of months.
create table extrafinanciamiento_planes (
	sucursal varchar(3) not null references sucursales,
	emisor varchar(50) not null,
	meses int not null,
	tasa_interes numeric(6,2) not null,
	primary key (sucursal, emisor, meses)
);

-- Combos: products sold together at precio_combo (plus impuesto) at a branch (every branch when null).
create table lealtad.combos (
	combo_id serial primary key,
	combo_nombre varchar(100) not null,
	sucursal varchar(3),
	precio_combo numeric(14,2) not null,
	impuesto numeric(14,2) not null default 0,
	activo boolean not null default true,
	fecha_inicio date not null default current_date,
	fecha_fin date,
	aplica_experto boolean not null default true,
	aplica_exclusivo boolean not null default true,
	query_cliente_aplica_combo text,
	imagen bytea,
	es_excluyente boolean not null default false
);

-- The products of a combo at their price in it; an interchangeable one may be swapped for one that
-- query_productos_intercambiables lists (a query giving codigoproducto).
create table lealtad.combo_items (
	item_id serial primary key,
	combo_id int not null references lealtad.combos,
	codigo_producto varchar(20) not null,
	cantidad_producto int not null,
	precio numeric(14,2) not null,
	intercambiable boolean not null default false,
	query_productos_intercambiables text,
	activo boolean not null default true,
	cantidad_minima_item int not null default 1
);

create function lealtad.sp_carga_combos_activos_sucursal(p_sucursal varchar)
	returns table (combo_id int, combo_nombre varchar, total_items int, precio_combo numeric, impuesto numeric, activo boolean,
		fecha_inicio date, fecha_fin date, aplica_experto boolean, aplica_exclusivo boolean, query_cliente_aplica_combo text,
		es_excluyente boolean) as $$
	select c.combo_id, c.combo_nombre, (select count(*)::int from lealtad.combo_items i where i.combo_id = c.combo_id and i.activo),
		c.precio_combo, c.impuesto, c.activo, c.fecha_inicio, c.fecha_fin, c.aplica_experto, c.aplica_exclusivo,
		c.query_cliente_aplica_combo, c.es_excluyente
	from lealtad.combos c
	where c.activo and (c.sucursal is null or c.sucursal = p_sucursal) and c.fecha_inicio <= current_date
		and (c.fecha_fin is null or c.fecha_fin >= current_date)
	order by c.combo_id;
$$ language sql;

create function lealtad.sp_cargar_detalle(p_combo_id int)
	returns table (item_id int, combo_id int, codigo_producto varchar, descripcion varchar, query_productos_intercambiables text,
		cantidad_producto int, precio numeric, intercambiable boolean, activo boolean, cantidad_minima_item int) as $$
	select i.item_id, i.combo_id, i.codigo_producto, p.descripcion, i.query_productos_intercambiables, i.cantidad_producto, i.precio,
		i.intercambiable, i.activo, i.cantidad_minima_item
	from lealtad.combo_items i left join productos p on p.codigoproducto = i.codigo_producto
	where i.combo_id = p_combo_id and i.activo order by i.item_id;
$$ language sql;

create function lealtad.sp_insert_imagen_a_combo(p_combo_id int, p_imagen bytea) returns boolean as $$
begin
	update lealtad.combos set imagen = p_imagen where combo_id = p_combo_id;
	return found;
end;
$$ language plpgsql;

-- Special offers: buying cantidad_x products of list A (query_lista_a) takes cantidad_y of list B (query_lista_b) at
-- porcentaje_descuento off. Each list query gives codigoproducto and precio.
create table lealtad.promociones_especiales (
	promocion_id serial primary key,
	descripcion varchar(100) not null,
	sucursal varchar(3),
	cantidad_x int not null,
	cantidad_y int not null,
	porcentaje_descuento numeric(6,2) not null,
	query_lista_a text not null,
	query_lista_b text not null,
	es_excluyente boolean not null default false,
	activa boolean not null default true,
	fecha_inicio date not null default current_date,
	fecha_fin date
);

create function ft_carga_promociones_activas(p_sucursal varchar) returns table (promocion_id int, descripcion varchar) as $$
	select p.promocion_id, p.descripcion from lealtad.promociones_especiales p
	where p.activa and (p.sucursal is null or p.sucursal = p_sucursal) and p.fecha_inicio <= current_date
		and (p.fecha_fin is null or p.fecha_fin >= current_date)
	order by p.promocion_id;
$$ language sql;

-- The products a list query gives, to be chosen (seleccionar) in a quantity.
create function lealtad.sp_lealtad_cargar_promo_especial_segun_query(p_query varchar, p_sucursal varchar)
	returns table (codigoproducto varchar, descripcion varchar, precio numeric, seleccionar boolean, cantidad int) as $$
begin
	return query execute 'select q.codigoproducto::varchar, p.descripcion::varchar, q.precio::numeric, false, 0 from (' || p_query ||
		') q join productos p on p.codigoproducto = q.codigoproducto order by 1';
end;
$$ language plpgsql;

-- The web store's carts: the products a customer (by session token) put in the cart.
create table carritos_web (
	id serial primary key,
	token varchar(100) not null,
	codigoproducto varchar(20) not null,
	cantidad int not null
);

-- What was returned of each invoice and exchange/return line; the cost of a special product taken in exchange; the
-- sale unit (products are sold in multiples of it).
alter table facturasdetalle add column cantidaddevuelta numeric(12,2) not null default 0;
alter table cambiosdevolucionesdetalle
	add column cantidaddevuelta numeric(12,2) not null default 0,
	add column costo_producto_especial numeric(14,2) not null default 0;
alter table productos add column unidadventa int not null default 1;

-- Exchanges/returns: the kind of document referred to (1 invoice, 2 exchange/return), the option (1), the seller, the
-- exemption certificate, the invoice type (1 credit, 2 cash), the customer's RTN, the employee who authorized it and
-- why, and the loyalty customers of the invoice.
alter table cambiosdevoluciones
	add column tipodocumentoref int not null default 1,
	add column opcion int not null default 1,
	add column codigovendedor varchar(10),
	add column certificado boolean not null default false,
	add column tipofactura int not null default 2,
	add column rtn_cliente varchar(20),
	add column empleadoautoriza varchar(10),
	add column motivoid int,
	add column observaciones varchar(250),
	add column cliente_experto_id int not null default 0,
	add column cliente_exclusivo_id int not null default 0;

-- Products: made to measure (especial), disabled, the greatest discount on an offer price and what a card payment
-- withholds, in percent; the alternate codes a product is also known by.
alter table productos
	add column especial boolean not null default false,
	add column inhabilitado boolean not null default false,
	add column porcentaje_maximo_descuento_oferta numeric(5,2) not null default 0,
	add column porcentaje_retencion_tarjeta numeric(5,2) not null default 0,
	add column porcentaje_retencion_tarjeta_extraf numeric(5,2) not null default 0;

create table productos_codigos_alternos (
	codigoalterno varchar(30) primary key,
	codigoproducto varchar(20) not null references productos
);

-- Credit accounts: the days given to pay, and whether the account was written off.
alter table clientescredito
	add column diasplazo int not null default 30,
	add column incobrable boolean not null default false;

-- Invoices: the fiscal authorization code, the customer's RTN, the seller, the credit note given with it (the mechanic is
-- kept with his commission, comisionmecanicos).
alter table facturas
	add column cai varchar(50),
	add column rtn_cliente varchar(20),
	add column codigovendedor varchar(10),
	add column numeronotacreditoasociada varchar(20);

-- What a card payment withholds at a branch, in percent: a normal card and an extra-financing one.
alter table sucursales
	add column porcentajeretenciontarjeta numeric(5,2) not null default 0,
	add column porcentajeretenciontarjetaextraf numeric(5,2) not null default 0;

-- Customers of the loyalty programme: exclusive customers (tipo_cliente 1) and experts, mechanics who earn commission (2).
create table lealtad.clientes (
	clienteid serial primary key,
	nombres varchar(60) not null,
	apellido1 varchar(40) not null default '',
	activo boolean not null default true,
	tipo_cliente int not null
);

-- The active salespeople of a branch.
create function ft_view_vendedores_sucursal(p_sucursal varchar) returns table (codigovendedor varchar, nombre varchar) as $$
	select v.codigovendedor, v.nombre from vendedores v where v.sucursal = p_sucursal and v.activo order by v.codigovendedor;
$$ language sql stable;

-- The customers' identification documents (tipo_documento_id as in Factura.TipoIdentificacionCliente).
create table tipo_documento_cliente (
	tipo_documento_id int primary key,
	descripcion varchar(40) not null,
	nulo boolean not null default false
);

-- How the invoice an exchange/return goes back to was paid: credit, or cash, cheque or card.
create function ft_devuelve_la_forma_de_pago_original_en_cd(p_num_doc varchar, p_sucursal varchar) returns text as $$
	select case when f.tipofactura = 2 then 'CRÉDITO' when f.formapago = 2 then 'CHEQUE' when f.formapago = 3 then 'TARJETA' else 'EFECTIVO' end
	from facturas f
	where f.sucursal = p_sucursal and f.numerofactura = coalesce((select c.numerodocumentoref from cambiosdevoluciones c
		where c.numerodocumento = p_num_doc and c.sucursal = p_sucursal), p_num_doc);
$$ language sql stable;

-- Whether the branch keeps the tax of the goods returned (the credit note then gives back the amount without it).
alter table sucursales add column retener_impuesto_devolucion boolean not null default false;

create function sp_verifica_retencion_impuesto_por_devolucion(p_fecha_documento timestamp, p_sucursal varchar) returns boolean as $$
	select s.retener_impuesto_devolucion from sucursales s where s.numsucursal = p_sucursal;
$$ language sql stable;

-- The mechanic's commission on a line returned ('D') of the invoice referred to (tipodocumentoref 1): its rate on the
-- line's net amount.
create function funciones.verificar_creacion_comisiones_mecanicos_v2_modificada(p_numerodocumentoref varchar, p_tipodocumentoref int,
	p_sucursal varchar, p_codigoproducto varchar, p_precioventa numeric, p_descuento numeric, p_cantidad numeric, p_tipotransaccion varchar)
	returns numeric as $$
	select coalesce((select round(max(d.comisionmecanico) * (p_cantidad * p_precioventa - p_descuento) / 100, 2) from facturasdetalle d
		where d.numerofactura = p_numerodocumentoref and d.sucursal = p_sucursal and d.codigoproducto = p_codigoproducto
		and p_tipodocumentoref = 1 and p_tipotransaccion = 'D'), 0);
$$ language sql stable;

-- Takes back from the mechanic of the invoice the commission on the goods returned, as a commission of "CD" + number.
create function funciones.cambios_devoluciones_sp_calcular_comisiones(p_numerodocumento varchar, p_sucursal varchar, p_comision numeric)
	returns int as $$
	insert into comisionmecanicos (numerofactura, codigomecanico, comision, sucursal)
	select 'CD' || c.numerodocumento, m.codigomecanico, -p_comision, c.sucursal from cambiosdevoluciones c
	join comisionmecanicos m on m.numerofactura = c.numerodocumentoref and m.sucursal = c.sucursal
	where c.numerodocumento = p_numerodocumento and c.sucursal = p_sucursal;
	select 1;
$$ language sql;

-- The goods of an exchange/return go back to stock (returned, 'D') or leave it (taken in exchange, 'S').
create function sp_validar_cambio_devolucion_productos_en_resurtido(p_cd varchar, p_sucursal varchar) returns void as $$
	update inventarios i set existencia = i.existencia + m.cantidad
	from (select d.codigoproducto, sum(case when d.tipotransaccion = 'D' then d.cantidad else -d.cantidad end) as cantidad
		from cambiosdevolucionesdetalle d where d.numerodocumento = p_cd and d.sucursal = p_sucursal group by d.codigoproducto) m
	where i.codigoproducto = m.codigoproducto and i.sucursal = p_sucursal;
	insert into movimientosinventario (sucursal, codigoproducto, tipodocumento, numerodocumento, cantidad)
	select p_sucursal, d.codigoproducto, 'C/D', p_cd, case when d.tipotransaccion = 'D' then d.cantidad else -d.cantidad end
	from cambiosdevolucionesdetalle d where d.numerodocumento = p_cd and d.sucursal = p_sucursal;
$$ language sql;

-- New billing screen

-- Branches that give loyalty discounts without a card bill them to their own linked loyalty customer.
alter table sucursales
	add column habilitar_descuentos_sin_tarjeta_lealtad boolean not null default false,
	add column cliente_lealtad_id_vinculado_a_la_sucursal int not null default 0;

-- Credit accounts: the legal name billed, short-term credit (CCP), the payment form and type they bill with, the limit.
alter table clientescredito
	add column nombrelegal varchar(100),
	add column es_ccp boolean not null default false,
	add column formapago int not null default 2,
	add column tipopago int not null default 2,
	add column limitecredito numeric(14,2) not null default 0,
	add column rtn varchar(20) not null default '';

-- Loyalty club members: their identification, contacts, when they joined and last updated their data.
alter table lealtad.clientes
	add column apellido2 varchar(40) not null default '',
	add column cedula varchar(20) not null default '',
	add column rtn varchar(20) not null default '',
	add column bbpin varchar(20) not null default '',
	add column telefono_fijo varchar(20) not null default '',
	add column celular varchar(20) not null default '',
	add column correo_electronico varchar(60) not null default '',
	add column fecha_registro timestamp not null default now(),
	add column fecha_actualizacion timestamp;

-- The club's cards and their member.
create table lealtad.tarjetas (
	numerotarjeta int primary key,
	clienteid int not null references lealtad.clientes
);

-- A member's summary: his visits and purchases on invoices (cliente_exclusivo_id or cliente_experto_id).
create function lealtad.sp_devuelve_resumen_cliente_lealtad(p_clienteid int)
	returns table (nombre_cliente text, tarjetaid text, cumpleanios text, edad text, visita_cada text, ultima_visita text,
		compra_promedio text, compra_el_porciento_de_veces text, compra_tanto_de_total_compras text, tipo_cliente text,
		miembro_desde text, miembro_actualizado boolean, fecha_miembro_actualizado text) as $$
	select trim(c.nombres || ' ' || c.apellido1 || ' ' || c.apellido2),
		coalesce((select min(t.numerotarjeta)::text from lealtad.tarjetas t where t.clienteid = c.clienteid), ''), '', '',
		coalesce(round(extract(day from max(f.fechaemision) - min(f.fechaemision)) / nullif(count(f.*) - 1, 0))::text || ' días', ''),
		coalesce(to_char(max(f.fechaemision), 'DD/MM/YYYY'), ''), to_char(coalesce(avg(f.total), 0), 'FM999,999,990.00'),
		'', count(f.*)::text || ' compras', case c.tipo_cliente when 1 then 'Exclusivo' else 'Experto' end,
		to_char(c.fecha_registro, 'DD/MM/YYYY'), c.fecha_actualizacion is not null, coalesce(to_char(c.fecha_actualizacion, 'DD/MM/YYYY'), '')
	from lealtad.clientes c left join facturas f on c.clienteid in (f.cliente_exclusivo_id, f.cliente_experto_id)
	where c.clienteid = p_clienteid
	group by c.clienteid;
$$ language sql stable;

-- RTNs (tax numbers) known for customers' names.
create table rtn_clientes (
	rtn varchar(20) not null,
	nombre varchar(100) not null
);

-- Issuers of extra financing; extrafinanciamiento_planes names them by descripcion.
create table emisores_extra_financiamiento (
	codigo int primary key,
	descripcion varchar(50) not null unique
);

create function ft_carga_emisores_extra_financiamiento() returns table (codigo int, descripcion varchar) as $$
	select e.codigo, e.descripcion from emisores_extra_financiamiento e order by e.descripcion;
$$ language sql stable;

create function ft_carga_detalle_plazos_tasas_extra_financiamiento(p_emisor_id int, p_sucursal varchar)
	returns table (meses int, porcentaje_comision numeric, descrip varchar) as $$
	select p.meses, p.tasa_interes, (p.meses || ' meses al ' || p.tasa_interes || '%')::varchar
	from extrafinanciamiento_planes p join emisores_extra_financiamiento e on e.descripcion = p.emisor
	where e.codigo = p_emisor_id and p.sucursal = p_sucursal order by p.meses;
$$ language sql stable;

-- The credit accounts of a customer with their limit, balance and overdue balance.
create schema autorizaciones_precio;

create function autorizaciones_precio.sp_devuelve_saldos_clientes_credito_resumen_para_autorizacion(p_codigocliente varchar)
	returns table (cuentacredito varchar, limitecredito numeric, saldocuenta numeric, saldovencido numeric) as $$
	select c.cuentacredito, c.limitecredito, coalesce(sum(m.cargo - m.credito), 0),
		greatest(coalesce(sum(m.cargo - m.credito), 0) - coalesce(sum(m.cargo) filter (where m.fechavencimiento is null
			or m.fechavencimiento >= current_date), 0), 0)
	from clientescredito c left join movimientosclientes m on m.cuentacredito = c.cuentacredito
	where c.codigocliente = p_codigocliente group by c.cuentacredito, c.limitecredito order by c.cuentacredito;
$$ language sql stable;

-- Quotes made by the call center for a loyalty member (cliente_exclusivo_id) or a credit account, with a note for the
-- counter; recent: not billed and of the last 15 days.
alter table cotizaciones
	add column cliente_exclusivo_id int not null default 0,
	add column cliente_experto_id int,
	add column call_center boolean not null default false,
	add column nota_adicional varchar(500) not null default '';

create function ft_carga_cotizaciones_recientes_cliente(p_tipo_cliente int, p_codigo_cliente varchar)
	returns table (numero varchar, fecha timestamp, vendedor varchar, sucursal varchar, subtotal numeric, total numeric) as $$
	select c.numerocotizacion, c.fechaemision, c.codigovendedor, c.sucursal, c.subtotal, c.total from cotizaciones c
	where c.call_center and not c.facturada and c.fechaemision >= current_date - 15
		and case p_tipo_cliente when 1 then c.cliente_exclusivo_id::varchar = p_codigo_cliente else c.cuentacredito = p_codigo_cliente end
	order by c.fechaemision desc;
$$ language sql stable;

create function ft_retorna_total_cotizaciones_cliente_resiente_call_center(p_tipo_cliente int, p_codigo_cliente varchar) returns int as $$
	select count(*)::int from ft_carga_cotizaciones_recientes_cliente(p_tipo_cliente, p_codigo_cliente);
$$ language sql stable;

create function ft_recupera_detalle_productos_cotizacion_reciente_call_center(p_num_cotizacion varchar)
	returns table (codigo varchar, descripcion varchar, cantidad numeric) as $$
	select d.codigoproducto, d.descripcion, d.cantidad from cotizacionesdetalle d where d.numerocotizacion = p_num_cotizacion
	order by d.numerotransaccion;
$$ language sql stable;

create function ft_recupera_nota_adicional(p_num_cotizacion varchar) returns varchar as $$
	select c.nota_adicional from cotizaciones c where c.numerocotizacion = p_num_cotizacion limit 1;
$$ language sql stable;

-- The workshop's work orders ("conos"): the tag number, the seller, whether it is closed.
create table taller.ordentrabajo (
	ordentrabajoid serial primary key,
	sucursal varchar(3) not null references sucursales,
	cono varchar(10) not null,
	codigovendedor varchar(10),
	cliente_exclusivo_id int not null default 0,
	nombrecliente_enfactura varchar(100) not null default '',
	cerrada boolean not null default false
);

create function taller.ft_devuelve_vendedores_activos(p_sucursal varchar) returns table (codigo varchar, nombre varchar) as $$
	select v.codigovendedor, v.nombre from vendedores v where v.activo and v.sucursal = p_sucursal order by v.nombre;
$$ language sql stable;

create function taller.ft_devuelve_conos_abiertos(p_sucursal varchar)
	returns table (seleccionado boolean, cono varchar, orden_trabajo_id int, codigo_vendedor varchar, nombre_vendedor varchar) as $$
	select false, o.cono, o.ordentrabajoid, o.codigovendedor, v.nombre from taller.ordentrabajo o
	left join vendedores v on v.codigovendedor = o.codigovendedor where o.sucursal = p_sucursal and not o.cerrada order by o.cono;
$$ language sql stable;

create function taller.ft_actualiza_nuevo_vendedor_ot(pvendedorid varchar, pordentrabajoid int) returns boolean as $$
	with u as (update taller.ordentrabajo set codigovendedor = pvendedorid where ordentrabajoid = pordentrabajoid returning 1)
	select exists (select 1 from u);
$$ language sql;

-- Credit accounts: the seller of the account, the expert customer a short-term credit (CCP) account was opened for,
-- whether its invoices earn loyalty points. Invoices: the pre-voided invoice a re-invoice replaces.
alter table clientescredito
	add column codigovendedor varchar(10) not null default '',
	add column cliente_experto_id int not null default 0,
	add column acumula_puntos boolean not null default false;
alter table facturas add column numero_factura_referencia varchar(20);

-- Product families and the greatest discount (a fraction) their products take.
create table familias (
	codigofamilia varchar(10) primary key,
	maximodescuento numeric(5,4) not null default 0
);

-- The web sessions of the customers billed (token), whose cart (carritos_web) the counter takes.
create table sesiones_web (
	token varchar(100) primary key,
	nombrecliente varchar(100) not null default '',
	codigoempleado varchar(10) not null default '',
	sucursal varchar(3) not null default '',
	cuentacredito varchar(20) not null default '',
	finalizada boolean not null default false
);

create schema api_catalogo;

create function api_catalogo.ft_proc_get_count_carrito(p_token varchar) returns bigint as $$
	select count(*) from carritos_web c join sesiones_web s on s.token = c.token where c.token = p_token and not s.finalizada;
$$ language sql stable;

-- The mail account each branch sends documents from.
create table correos_salida (
	sucursal varchar(3) primary key references sucursales,
	email varchar(60) not null,
	servidor varchar(60) not null default 'localhost',
	puerto int not null default 25
);

-- Products a sale asks the warehouse for, and invoices taken home to expert customers.
create table requisiciones_automaticas (
	id serial primary key,
	sucursal varchar(3) not null,
	numerofactura varchar(20) not null default '',
	codigoproducto varchar(20) not null,
	cantidad numeric(12,2) not null,
	codigoempleado varchar(10),
	fecha timestamp not null default now()
);

create table servicios_domicilio (
	id serial primary key,
	sucursal varchar(3) not null,
	numerofactura varchar(20) not null,
	direccion varchar(250) not null,
	codigoempleado varchar(10)
);

-- Work suggested on a work order, not yet on it (en_ordentrabajo) unless it hangs from a line of it.
create table taller.trabajosugerido (
	id serial primary key,
	ordentrabajoid int not null references taller.ordentrabajo,
	codigoproducto varchar(20) not null,
	descripcion varchar(100) not null,
	cantidadsugerida numeric(12,2) not null,
	precio numeric(14,2) not null,
	descuento numeric(14,2) not null default 0,
	permitir_cambio_precio boolean not null default true,
	permitir_cambio_descuento boolean not null default true,
	en_ordentrabajo boolean not null default false,
	fila_padre_ordentrabajodetalleid int
);

-- Deletes a quote's lines (and, for a work order, its suggested work) before the quote is written again; -1 when the
-- quote is not there.
create function funciones.borrar_sp_cotizaciondetalle_y_trabajosugerido(iordentrabajoid int, cnumerocotizacion varchar, csucursal char)
	returns int as $$
begin
	if not exists (select 1 from cotizaciones where numerocotizacion = cnumerocotizacion and sucursal = csucursal) then
		return -1;
	end if;
	delete from cotizacionesdetalle where numerocotizacion = cnumerocotizacion and sucursal = csucursal;
	delete from cotizaciones where numerocotizacion = cnumerocotizacion and sucursal = csucursal;
	if iordentrabajoid > 0 then
		delete from taller.trabajosugerido where ordentrabajoid = iordentrabajoid and not en_ordentrabajo;
	end if;
	return 1;
end
$$ language plpgsql;

-- Short-term credit (CCP): branches that bill it, the sellers who guarantee it (aval) with the credit they may give,
-- the expert customers it applies to, the guarantor of a CCP invoice and the commercial head who signed it.
alter table sucursales add column factura_ccp boolean not null default false;
alter table vendedores
	add column es_aval boolean not null default false,
	add column monto_credito_ccp numeric(14,2) not null default 0;
alter table lealtad.clientes add column aplica_ccp boolean not null default false;
alter table facturas
	add column codigovendedor_aval varchar(20),
	add column ccp_codigojefecomercial varchar(20);

create function ft_proc_validar_facturacion_ccp_activa(p_sucursal varchar) returns boolean as $$
	select coalesce((select factura_ccp from sucursales where numsucursal = p_sucursal), false);
$$ language sql stable;

create function ft_validacion_vendedor_es_aval(p_codigo_vendedor varchar) returns boolean as $$
	select coalesce((select es_aval from vendedores where codigovendedor = p_codigo_vendedor), false);
$$ language sql stable;

-- What the seller may still give: his credit less the unpaid balance of the CCP sales he guaranteed.
create function ft_proc_obtener_monto_credito_ccp_vendedor(p_codigovendedor varchar) returns numeric as $$
	select coalesce((select monto_credito_ccp from vendedores where codigovendedor = p_codigovendedor), 0)
		- coalesce((select sum(m.cargo - m.credito) from movimientosclientes m join facturas f on f.numerofactura = m.numerodocumentoref
			and f.cuentacredito = m.cuentacredito where f.es_ccp and f.codigovendedor_aval = p_codigovendedor), 0);
$$ language sql stable;

create function ft_proc_validar_experto_aplica_ccp(p_id_cliente_experto varchar) returns boolean as $$
	select coalesce((select aplica_ccp from lealtad.clientes where clienteid::varchar = p_id_cliente_experto), false);
$$ language sql stable;

create function ft_proc_validar_cliente_tiene_saldo_vencido(p_cuenta_credito varchar)
	returns table (saldo_vencido numeric, tiene_saldo_vencido boolean) as $$
	select s.saldovencido, s.saldovencido > 0 from clientescredito c,
		autorizaciones_precio.sp_devuelve_saldos_clientes_credito_resumen_para_autorizacion(c.codigocliente) s
	where c.cuentacredito = p_cuenta_credito and s.cuentacredito = c.cuentacredito;
$$ language sql stable;

-- The expert customer's CCP account, opened (customer and account "CCP-" + id, in the employee's branch city) when he
-- has none; returns its number.
create function ft_proc_validacion_creacion_cuenta_credito_experto(p_id_cliente int, p_codigo_empleado varchar) returns varchar as $$
declare
	v_cuenta varchar;
begin
	select cuentacredito into v_cuenta from clientescredito where es_ccp and cliente_experto_id = p_id_cliente;
	if v_cuenta is null then
		v_cuenta := 'CCP-' || p_id_cliente;
		insert into clientes (codigocliente, primernombre, primerapellido)
			select v_cuenta, l.nombres, l.apellido1 from lealtad.clientes l where l.clienteid = p_id_cliente on conflict do nothing;
		insert into clientescredito (cuentacredito, codigocliente, nombre, codigociudad, es_ccp, cliente_experto_id)
			select v_cuenta, v_cuenta, trim(l.nombres || ' ' || l.apellido1), s.codigociudad, true, p_id_cliente
			from lealtad.clientes l, planilla.empleados e join sucursales s on s.numsucursal = e.sucursal
			where l.clienteid = p_id_cliente and e.codigoempleado = p_codigo_empleado;
	end if;
	return v_cuenta;
end
$$ language plpgsql;

-- What the invoice-line grid reads of the lines the new billing screen enters: whether a product may be billed, the
-- products that go with another (tipo 'S' its services, 'C' its components), the price type agreed with the customer
-- of a credit account (the given one where none is) and its discount.
create view producto as select p.*, not p.inhabilitado as facturable from productos p;

create table t_producto_producto (
	codigoproducto_b varchar(20) not null references productos,
	codigoproducto_r varchar(20) not null references productos,
	cantidad_b numeric(12,2) not null default 1,
	cantidad numeric(12,2) not null,
	descuento numeric(14,2) not null default 0,
	tipo char(1) not null
);

-- Price types agreed for a product with a credit account; without one, the default given.
create table autorizaciones_precio.precios_acordados (
	codigoproducto varchar(20) not null,
	cuentacredito varchar(20) not null,
	tipoprecioacordado int not null,
	primary key (codigoproducto, cuentacredito)
);

create function autorizaciones_precio.sp_consulta_tipo_precio_acordado(p_codigoproducto varchar, p_cuentacredito varchar, p_tipo_precio int)
	returns table (tipoprecioacordado int, descuento numeric) as $$
	select coalesce((select a.tipoprecioacordado from autorizaciones_precio.precios_acordados a
		where a.codigoproducto = p_codigoproducto and a.cuentacredito = p_cuentacredito), p_tipo_precio), 0::numeric;
$$ language sql stable;

create function autorizaciones_precio.sp_consulta_tipo_precio_acordado(p_codigoproducto varchar, p_cuentacredito varchar, p_tipo_precio varchar)
	returns table (tipoprecioacordado int, descuento numeric) as $$
	select * from autorizaciones_precio.sp_consulta_tipo_precio_acordado(p_codigoproducto, p_cuentacredito, p_tipo_precio::int);
$$ language sql stable;

-- Telesales

create schema if not exists televentas;

-- A customer a ticket names without an account.
create table televentas.cliente_no_registrado (
	cliente_no_registrado_id serial primary key,
	nombre varchar(100) not null,
	correo varchar(60) not null default '',
	telefono_fijo varchar(20) not null default '',
	telefono_movil varchar(20) not null default ''
);

-- A telesales ticket: the call a seller takes for a customer (credit account, loyalty expert with its workshop,
-- exclusive customer, or a customer without an account).
create table televentas.ticket (
	ticketid serial primary key,
	sucursal varchar(3) not null references sucursales,
	codigovendedor varchar(10) not null,
	cliente_credito_codigo varchar(20),
	cliente_id_experto int not null default 0,
	cliente_id_exclusivo int not null default 0,
	tallerid int not null default 0,
	cliente_no_registrado_id int references televentas.cliente_no_registrado
);

-- The loyalty club's workshops; an expert member works in one.
create table lealtad.talleres (
	tallerid serial primary key,
	nombre_taller varchar(100) not null
);

alter table lealtad.clientes add column tallerid int references lealtad.talleres;

-- The laser printer quotes of a branch are printed on.
create table televentas.configuracion_impresoras_sucursal (
	sucursal varchar(3) primary key references sucursales,
	impresora_laser varchar(100) not null
);

-- Drops a ticket's quote and its lines before they are written anew under the same number.
create function televentas.borrar_detalle_cotizacion_ticket(p_num_cotizacion varchar) returns boolean as $$
	delete from cotizacionesdetalle where numerocotizacion = p_num_cotizacion;
	delete from cotizaciones where numerocotizacion = p_num_cotizacion;
	select true;
$$ language sql;

-- The prints made of each invoice.
alter table facturas add column cantidad_impresiones int not null default 0;

-- Quote lines given by a promotion (left out when a telesales quote is read back; null on older lines).
alter table cotizacionesdetalle add column es_producto_promocional boolean;

-- Expo quick sale

-- The cash registers of each branch.
create table caja (
	cajaid serial primary key,
	nombrecaja varchar(40) not null,
	sucursal varchar(3) not null references sucursales,
	unique (nombrecaja, sucursal)
);

-- Payments taken at a cash register: the payment, its details (one for each means of payment) and the documents it
-- pays.
create table pagos (
	numerotransaccion serial primary key,
	numerodocumento varchar(20) not null,
	sucursal varchar(3) not null,
	codigocaja varchar(10) not null,
	montototal numeric(14,2) not null,
	tipodocumentoref varchar(4) not null,
	fechaposteo date not null,
	cajaid varchar(10) not null,
	cajeroid varchar(10) not null
);

create table pagosdetalle (
	id serial primary key,
	numerotransaccion int not null references pagos,
	monto numeric(14,2) not null,
	nombreportador varchar(100) not null,
	numeroidentidad varchar(20) not null,
	telefonoportador varchar(20) not null,
	confirmadopor varchar(100) not null,
	nombreduenio varchar(100) not null,
	telefonoduenio varchar(20) not null,
	codigoemisor int not null,
	cajaid varchar(10) not null,
	codigocajero varchar(10) not null
);

create table pagodetalledocumentos (
	numerotransaccion int not null references pagos,
	numerodocumento varchar(20) not null,
	sucursal varchar(3) not null,
	tipodocumento varchar(4) not null,
	fechaposteo date not null,
	primary key (numerotransaccion, numerodocumento, sucursal)
);

create function v2_sp_insert_pago(p_numerodocumento varchar, p_sucursal varchar, p_codigocaja varchar, p_montototal numeric,
	p_tipodocumentoref varchar, p_fechaposteo date, p_cajaid varchar, p_cajeroid varchar) returns int as $$
	insert into pagos (numerodocumento, sucursal, codigocaja, montototal, tipodocumentoref, fechaposteo, cajaid, cajeroid)
	values (p_numerodocumento, p_sucursal, p_codigocaja, p_montototal, p_tipodocumentoref, p_fechaposteo, p_cajaid, p_cajeroid)
	returning numerotransaccion;
$$ language sql;

create function v2_sp_insert_pagodetalle(p_numerotransaccion int, p_monto numeric, p_nombreportador varchar, p_numeroidentidad varchar,
	p_telefonoportador varchar, p_confirmadopor varchar, p_nombreduenio varchar, p_telefonoduenio varchar, p_codigoemisor int,
	p_cajaid varchar, p_codigocajero varchar) returns void as $$
	insert into pagosdetalle (numerotransaccion, monto, nombreportador, numeroidentidad, telefonoportador, confirmadopor, nombreduenio,
		telefonoduenio, codigoemisor, cajaid, codigocajero)
	values (p_numerotransaccion, p_monto, p_nombreportador, p_numeroidentidad, p_telefonoportador, p_confirmadopor, p_nombreduenio,
		p_telefonoduenio, p_codigoemisor, p_cajaid, p_codigocajero);
$$ language sql;

-- The document paid is marked paid at the cash register.
create function sp_insert_pagodetalledocumentos(p_numerotransaccion int, p_numerodocumento varchar, p_sucursal varchar,
	p_tipodocumento varchar, p_fechaposteo date) returns void as $$
	insert into pagodetalledocumentos (numerotransaccion, numerodocumento, sucursal, tipodocumento, fechaposteo)
	values (p_numerotransaccion, p_numerodocumento, p_sucursal, p_tipodocumento, p_fechaposteo);
	update facturas set pagadaencaja = true where numerofactura = p_numerodocumento and sucursal = p_sucursal;
$$ language sql;

-- The hours a promotion runs each day, from hora_inicio (included) to hora_fin (excluded).
alter table lealtad.promociones
	add column hora_inicio time not null default '00:00',
	add column hora_fin time not null default '24:00';

-- Exchange/return

-- The mandatory discount a branch has approved on a product, as a fraction of the price, on cash and on credit sales.
create table autorizaciones_precio.descuentos_obligatorios (
	codigoproducto varchar(20) not null,
	sucursal varchar(3) not null,
	descuento_obligatorio_aprobado numeric(6,4) not null,
	aplica_contado boolean not null default true,
	aplica_credito boolean not null default true,
	primary key (codigoproducto, sucursal)
);

create function autorizaciones_precio.determina_descuento_obligatorio(p_codigoproducto varchar, p_credito boolean, p_sucursal varchar)
	returns table (descuento_obligatorio_aprobado numeric, aplica_descuento_obligatorio_contado boolean, aplica_descuento_obligatorio_credito boolean) as $$
	select d.descuento_obligatorio_aprobado, d.aplica_contado, d.aplica_credito from autorizaciones_precio.descuentos_obligatorios d
	where d.codigoproducto = p_codigoproducto and d.sucursal = p_sucursal;
$$ language sql stable;

-- New billing: quotes
-- The description of a quote's line as the quote holds it, else the product's.
create function funciones.descripcion_producto_sp(p_numerocotizacion varchar, p_sucursal char, p_numerotransaccion int, p_codigoproducto varchar)
	returns varchar as $$
	select coalesce((select d.descripcion from cotizacionesdetalle d where d.numerocotizacion = p_numerocotizacion and d.sucursal = p_sucursal
		and d.numerotransaccion = p_numerotransaccion), (select p.descripcion from productos p where p.codigoproducto = p_codigoproducto));
$$ language sql stable;

-- The products and quantities of an invoice, for re-invoicing it.
create function ft_recuperar_detalle_factura(p_numero_factura varchar) returns table (codigoproducto varchar, cantidad int) as $$
	select d.codigoproducto, d.cantidad::int from facturasdetalle d where d.numerofactura = p_numero_factura order by d.numerotransaccion;
$$ language sql stable;

-- New billing: invoice
-- The bank and the months of an invoice paid with extra financing (0 for none).
alter table facturas add column codigoemisor_extrafinanciamiento int not null default 0,
	add column meses_extrafinanciamiento int not null default 0;
