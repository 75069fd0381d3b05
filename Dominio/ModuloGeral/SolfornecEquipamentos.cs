using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Equipment declared in a supply request; keyed by (CodigoSequenciaSolFornec, Id), Id being the
    /// equipment code.
    /// </summary>
    public class SolfornecEquipamentos
    {
        public int CodigoSequenciaSolFornec { get; set; }
        public int Id { get; set; }
        public int Qtde { get; set; }
        public int Watts { get; set; }
    }

    public interface IRepSolfornecEquipamentos : IRepositorioBase<SolfornecEquipamentos>
    {
    }
}
