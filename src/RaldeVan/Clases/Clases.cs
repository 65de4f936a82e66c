// The namespace frmPreAnularFacturas imports; nothing of it is used there.
namespace RaldeVan.Clases
{
}
