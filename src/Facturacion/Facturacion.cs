// The namespace frmModificacionVendedores imports; nothing of it is used there.
namespace Facturacion
{
}
