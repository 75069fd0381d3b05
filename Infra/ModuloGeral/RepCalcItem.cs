/*
 * Repository for calculation items with only base repository operations.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepCalcItem : RepositorioBase<CalcItem>, IRepCalcItem
    {
        public RepCalcItem(Contexto contexto) : base(contexto)
        {
        }
    }
}
