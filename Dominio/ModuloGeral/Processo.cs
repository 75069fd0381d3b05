/*
 * Process entity identified only by Id, with its plain repository contract.
 */
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public class Processo
    {
        public int Id { get; set; }
    }

    public interface IRepProcesso : IRepositorioBase<Processo>
    {
    }
}
