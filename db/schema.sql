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
