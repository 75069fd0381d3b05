using System.Collections.Generic;
using Dominio.Infra;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral.Contratos
{
    /// <summary>
    /// Adhesion contract of a unit and consumer waiting to be printed; Impresso turns Sim once its
    /// printing is confirmed.
    /// </summary>
    public class ContratoAdesaoImpressao
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public EnumSimNaoNulo Impresso { get; set; }
        public int CodigoAtendimento { get; set; }
    }

    public class ContratoAdesaoImpressaoView
    {
    }

    public interface IRepContratoAdesaoImpressao : IRepositorioBase<ContratoAdesaoImpressao>
    {
        List<ContratoAdesaoImpressaoDTO> RecuperarContratosPendentesDeImpressaoCrm(long codigoUc, int codigoConsumidor);
        void ConfirmarImpressaoContratoAneel(ConfirmarImpressaoContratoAneelDTO dto);
        void AtualizarAtendimentoImpressaoContratoAneel(AtualizarAtendimentoImpressaoContratoAneelDTO dto);
    }

    public class ContratoAdesaoImpressaoDTO
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
    }

    public class ConfirmarImpressaoContratoAneelDTO
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// Records on a contract the attendance under which it was printed.
    /// </summary>
    public class AtualizarAtendimentoImpressaoContratoAneelDTO
    {
        public int Id { get; set; }
        public int CodigoAtendimento { get; set; }
    }
}
