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
