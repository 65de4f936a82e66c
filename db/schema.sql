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

-- Mechanics and salespeople (issue 3).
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

-- Charges (cargo) and payments (credito) on customers' credit accounts; numerodocumentoref is the invoice.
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
