/*
 * Records print-log entries: the mapper builds a CrmLogsImpressao entity from the DTO, the
 * repository inserts it, and PersistirTransacao runs before the new Id is returned. The flow
 * matches the Crm2Via service but offers no removal.
 */
using Dominio.Atendimentos;
using System;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.Atendimentos
{
    public class AplicCrmLogsImpressao : AplicListaBase<CrmLogsImpressao, IRepCrmLogsImpressao, CrmLogsImpressaoView>, IAplicCrmLogsImpressao
    {
        private readonly IRepCrmLogsImpressao _repCrmLogsImpressao;
        private readonly ICrmLogsImpressaoMapper _mapper;

        public AplicCrmLogsImpressao(IUnitOfWork unitOfWork, IRepCrmLogsImpressao repCrmLogsImpressao, ICrmLogsImpressaoMapper mapper) : base(unitOfWork, repCrmLogsImpressao)
        {
            _repCrmLogsImpressao = repCrmLogsImpressao;
            _mapper = mapper;
        }

        /// <summary>
        /// Mapping, insert and persist must run in this order, and the Id is read from the entity
        /// only after PersistirTransacao.
        /// </summary>
        public int Inserir(InserirCrmLogsImpressaoDTO dto)
        {
            var retDto = _mapper.Novo(dto);
            _repCrmLogsImpressao.Inserir(retDto);
            PersistirTransacao();
            return retDto.Id;
        }
    }

    public class InserirCrmLogsImpressaoDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// CodigoAtendimento is a non-nullable int here, so an omitted value arrives as 0 rather
        /// than null.
        /// </summary>
        public int CodigoAtendimento { get; set; }
        public Dominio.Infra.EnumOrigemLogsConexao Origem { get; set; }
        public int Tipo { get; set; }
        public int Codigo { get; set; }
        public DateTime DataHora { get; set; }
        public long CodigoUc { get; set; }

    }

    public class CrmLogsImpressaoMapper : ICrmLogsImpressaoMapper
    {
        public CrmLogsImpressao Novo(InserirCrmLogsImpressaoDTO dto)
        {
            var retDto = new CrmLogsImpressao
            {
                Id = dto.Id,
                CodigoAtendimento = dto.CodigoAtendimento,
                Origem = dto.Origem,
                Tipo = dto.Tipo,
                Codigo = dto.Codigo,
                DataHora = dto.DataHora,
                CodigoUc = dto.CodigoUc
            };

            // Both link fields are forced to null on every entity built here.
            retDto.CodigoAtendWeb = null;
            retDto.CodigoLogin = null;

            return retDto;
        }
    }
}
