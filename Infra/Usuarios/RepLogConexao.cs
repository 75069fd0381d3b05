/*
 * Repository for LogConexao entities over the shared Contexto, with no own members.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepLogConexao : RepositorioBase<LogConexao>, IRepLogConexao
    {
        public RepLogConexao(Contexto contexto) : base(contexto)
        {
        }
    }
}
