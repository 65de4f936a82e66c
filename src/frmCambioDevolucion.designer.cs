namespace Galnelin.Bodega
{
    partial class frmCambioDevolucion
    {
    }
}
