/*
 * Application service for CalcItem list operations; it adds nothing of its own and passes its unit
 * of work and repository to the generic base.
 */
using Dominio.ModuloGeral;
using System.Linq.Expressions;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.ModuloGeral
{
    public class AplicCalcItem : AplicListaBase<CalcItem, IRepCalcItem, CalcItemView>, IAplicCalcItem
    {

        public AplicCalcItem(IUnitOfWork unitOfWork, IRepCalcItem repCalcItem)
            : base(unitOfWork, repCalcItem)
        {

        }

    }

}
