/*
 * Repository for CrmUcAdd entities over the shared Contexto, adding nothing to its base.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepCrmUcAdd : RepositorioBase<CrmUcAdd>, IRepCrmUcAdd
    {
        public RepCrmUcAdd(Contexto contexto) : base(contexto)
        {
        }
    }
}
