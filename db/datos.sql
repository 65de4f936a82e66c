-- Rows the program needs to start: the branch of the settings and its city.

insert into ciudades (codigociudad, descripcion) values ('01', 'San Pedro Sula');
insert into sucursales (numsucursal, descripcion, codigociudad) values ('01', 'Sucursal Central', '01');

-- The start user's authorization levels in the branch: 15 annuls mechanic commissions.
insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('0001', '01', 15);

-- The start user's employee row and the salesperson categories (issue 3).
insert into planilla.empleados (codigoempleado, primernombre, primerapellido, sucursal) values ('0001', 'Administrador', 'Sistema', '01');
insert into planilla.categorias_vendedores (descripcion) values ('Asesor Junior'), ('Asesor'), ('Asesor Senior');

-- Documents and voiding: the start user authorizes exchanges/returns and pre-voids (level 12); the reasons.
insert into autorizaciones_sistema (username, sucursal, nivelautorizacion) values ('0001', '01', 12);
insert into motivos_cd (descripcion, preanula_factura) values ('PRODUCTO DEFECTUOSO', false), ('PRODUCTO EQUIVOCADO', false),
	('ERROR EN LA FACTURA', true), ('EL CLIENTE DESISTIO DE LA COMPRA', true), ('OTROS', true);

-- Invoice-line grid and exchange/return: the branch's credit-note booklet.
insert into talonarios_fiscales (sucursal, talonario, prefijo, cai, rango_inicio, rango_fin, siguiente, fecha_limite_autorizacion)
	values ('01', 2, '000-001-03-', 'CAI-NC-0001', 1, 99999999, 1, '2099-12-31');
