/*
 * Repository for UseCidades entities over the shared Contexto, with no own members.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepUseCidades : RepositorioBase<UseCidades>, IRepUseCidades
    {
        public RepUseCidades(Contexto contexto) : base(contexto)
        {
        }
    }
}
