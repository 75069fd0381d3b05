using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    /// <summary>
    /// List contract for CalcItem with no members beyond the shared base.
    /// </summary>
    public interface IAplicCalcItem : IAplicListaBase<CalcItemView>
    {
    }
}
