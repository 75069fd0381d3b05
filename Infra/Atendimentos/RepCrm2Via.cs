/*
 * Repository for duplicate-copy records using only base operations.
 */
using Dominio.Atendimentos;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepCrm2Via : RepositorioBase<Crm2Via>, IRepCrm2Via
    {
        public RepCrm2Via(Contexto contexto) : base(contexto)
        {
        }
    }
}
