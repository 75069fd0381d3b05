/*
 * Records a CrmNivelDeTensao entry. The DTO is mapped to an entity, given fixed analysis fields,
 * inserted through the repository and then committed through the base class transaction.
 */
using Aplicacao.Atendimentos.Mapper;
using Aplicacao.Atendimentos.NiveisDeTensao;
using Dominio.Atendimentos;
using Dominio.Atendimentos.NiveisDeTensao;
using Dominio.Atendimentos.NiveisDeTensao.Validadores;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.Atendimentos
{
    public interface IAplicCrmNivelDeTensao : IAplicListaBase<CrmNivelDeTensaoView>
    {
        void Inserir(InserirCrmNivelDeTensaoDTO dto);
    }

    public class AplicCrmNivelDeTensao : AplicListaBase<CrmNivelDeTensao, IRepCrmNivelDeTensao, CrmNivelDeTensaoView>, IAplicCrmNivelDeTensao
    {
        private readonly IRepCrmNivelDeTensao _repCrmNivelDeTensao;
        private readonly ICrmNivelDeTensaoMapper _mapper;
        private readonly IValidadorCrmNivelDeTensao _validador;

        public AplicCrmNivelDeTensao(IUnitOfWork unitOfWork,
            IRepCrmNivelDeTensao repCrmNivelDeTensao,
            ICrmNivelDeTensaoMapper mapper,
            IValidadorCrmNivelDeTensao validador) : base(unitOfWork, repCrmNivelDeTensao)
        {
            _repCrmNivelDeTensao = repCrmNivelDeTensao;
            _mapper = mapper;
            _validador = validador;
        }

        public void Inserir(InserirCrmNivelDeTensaoDTO dto)
        {
            var _dadosInseridos = _mapper.Novo(dto);
            // A single space, not null or empty, is stored as the analysis user, and Status starts
            // at 1.
            _dadosInseridos.UsuarioAnalise = " ";
            // This overwrites the DescricaoHorario set by the mapper, so dto.DescricaoHorario
            // never reaches the stored entity. The date is formatted with the current culture,
            // e.g. "<date> - queda".
            _dadosInseridos.DescricaoHorario = string.Format("{0} - {1}", dto.DataHoraOcorrencia, dto.Descricao);
            _dadosInseridos.Status = 1;
            _dadosInseridos.FormaComunicacaoCons = dto.FormaComunicacaoCons;

            _repCrmNivelDeTensao.Inserir(_dadosInseridos);
            // PersistirTransacao is inherited from the list base that received the unit of work,
            // and it runs only after the insert, once per call.
            PersistirTransacao();
        }
    }
}
