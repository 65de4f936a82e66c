/*
 * A Windows form whose constructor only builds its designer-defined layout through
 * InitializeComponent; it holds no other logic.
 */
using System.Windows.Forms;
using Galnelin.Core;
using Devart.Data.PostgreSql;

namespace Galnelin.Bodega.ModuloMecanicos
{
    public partial class frmMantenimientoMecanicosTipoCliente : Form
    {
        public frmMantenimientoMecanicosTipoCliente()
        {
            InitializeComponent();
        }
    }
}
