/*
 * Repository for SolfornecEquipamentos entities over the shared Contexto, adding no members of its
 * own to the base.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepSolfornecEquipamentos : RepositorioBase<SolfornecEquipamentos>, IRepSolfornecEquipamentos
    {
        public RepSolfornecEquipamentos(Contexto contexto) : base(contexto)
        {
        }
    }
}
