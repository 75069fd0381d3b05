using Dominio.Infra;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Additional supply unit a portal user asked to link to their account.
    /// </summary>
    public class CrmUcAdd
    {
        public int Id { get; set; }
        public string InscricaoUsuario { get; set; }
        public long CodigoUcAdd { get; set; }
        public EnumSimNaoNulo Status { get; set; }
    }

    public class CrmUcAddView
    {
    }

    public interface IRepCrmUcAdd : IRepositorioBase<CrmUcAdd>
    {
    }
}
