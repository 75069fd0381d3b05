/*
 * Repository for AutenticacaoExternaAgencia entities over the shared Contexto, adding no members
 * of its own.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepAutenticacaoExternaAgencia : RepositorioBase<AutenticacaoExternaAgencia>, IRepAutenticacaoExternaAgencia
    {
        public RepAutenticacaoExternaAgencia(Contexto contexto) : base(contexto)
        {
        }
    }
}
