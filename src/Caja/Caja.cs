// The namespace frmAnulacionFacturas imports; nothing of it is used there.
namespace Caja
{
}
