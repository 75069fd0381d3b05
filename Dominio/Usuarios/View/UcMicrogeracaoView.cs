/*
 * Declares an empty view class with no members yet.
 */
namespace Dominio.Usuarios.View
{
    public class UcMicrogeracaoView
    {
    }
}
