using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Extra e-mail address of a supply request; keyed by (CodigoSequenciaSolFornec, Id), Id
    /// numbered 1, 2, 3… per request.
    /// </summary>
    public class SolfornecEmailAdd
    {
        public int CodigoSequenciaSolFornec { get; set; }
        public int Id { get; set; }
        public string Email { get; set; }
    }

    public interface IRepSolfornecEmailAdd : IRepositorioBase<SolfornecEmailAdd>
    {
    }
}
