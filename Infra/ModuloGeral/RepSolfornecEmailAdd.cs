/*
 * Repository for SolfornecEmailAdd entities over the shared Contexto, adding no members of its
 * own.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepSolfornecEmailAdd : RepositorioBase<SolfornecEmailAdd>, IRepSolfornecEmailAdd
    {
        public RepSolfornecEmailAdd(Contexto contexto) : base(contexto)
        {
        }
    }
}
