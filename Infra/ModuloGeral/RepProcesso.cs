/*
 * Repository for Processo entities over Contexto, with no members beyond its base.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepProcesso : RepositorioBase<Processo>, IRepProcesso
    {
        public RepProcesso(Contexto contexto) : base(contexto)
        {
        }
    }
}
