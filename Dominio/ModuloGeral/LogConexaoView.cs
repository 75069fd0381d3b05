/*
 * Empty view class paired with LogConexao; it declares no members.
 */
namespace Dominio.ModuloGeral
{
    public class LogConexaoView
    {
    }
}
