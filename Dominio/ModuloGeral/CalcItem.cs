using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// One item of a bill, charged per kWh at Tarifa.
    /// </summary>
    public class CalcItem
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public decimal Tarifa { get; set; }
    }

    public class CalcItemView
    {
    }

    public interface IRepCalcItem : IRepositorioBase<CalcItem>
    {
    }
}
