/*
 * Looks up the laser printer configured for a branch. The class is read-only: its Insertar and
 * Actualizar overrides throw NotSupportedException.
 */
using System;
using Devart.Data.PostgreSql;

namespace Galnelin.Core.Televentas
{
	/// <summary>
	/// The printers of a branch, table <c>televentas.configuracion_impresoras_sucursal</c>.
	/// </summary>
	public class ConfiguracionImpresorasPorSucursal : Base
	{
		public ConfiguracionImpresorasPorSucursal(PgSqlConnection pConnection) : base(pConnection)
		{
		}

		public string ImpresoraLaser { get; private set; }

		protected override void Insertar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		protected override void Actualizar(PgSqlTransaction ptTransaccion)
		{
			throw new NotSupportedException();
		}

		public bool RecuperarRegistro(string psSucursal)
		{
			PgSqlCommand pscCommand = new PgSqlCommand("select impresora_laser from televentas.configuracion_impresoras_sucursal where sucursal = :sucursal",
				this.pscConnection);
			pscCommand.Parameters.Add("sucursal", PgSqlType.VarChar).Value = psSucursal;
			object oImpresora = pscCommand.ExecuteScalar();
			// ExecuteScalar gives null when there is no row and DBNull when the column is null.
			// Both count as not found and leave ImpresoraLaser null.
			this.Recuperado = oImpresora != null && oImpresora != DBNull.Value;
			this.ImpresoraLaser = this.Recuperado ? (string)oImpresora : null;
			return this.Recuperado;
		}
	}
}
