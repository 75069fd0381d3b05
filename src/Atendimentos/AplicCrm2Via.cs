/*
 * Turns an insertion DTO into a Crm2Via entity through the injected mapper, hands it to the
 * repository and then calls PersistirTransacao. Removal by id follows the same write-then-persist
 * order. Crm2ViaMapper copies the DTO fields one to one and clears the two link fields the DTO
 * does not carry.
 */
using Dominio.Atendimentos;
using System;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.Atendimentos
{
    public class AplicCrm2Via : AplicListaBase<Crm2Via, IRepCrm2Via, Crm2ViaView>, IAplicCrm2Via
    {
        private readonly IRepCrm2Via _repCrm2Via;
        private readonly ICrm2ViaMapper _mapper;

        public AplicCrm2Via(IUnitOfWork unitOfWork, IRepCrm2Via repCrm2Via, ICrm2ViaMapper mapper) : base(unitOfWork, repCrm2Via)
        {
            _repCrm2Via = repCrm2Via;
            _mapper = mapper;
        }

        /// <summary>
        /// Returns the Id read from the entity after the insert and PersistirTransacao have run,
        /// not from the DTO directly.
        /// </summary>
        public int Inserir(InserirCrm2ViaDTO dto)
        {
            var retDto = _mapper.Novo(dto);
            _repCrm2Via.Inserir(retDto);
            PersistirTransacao();
            return retDto.Id;
        }

        public void Remover(int id)
        {
            _repCrm2Via.Remover(id);
            PersistirTransacao();
        }
    }

    public class InserirCrm2ViaDTO
    {
        public int Id { get; set; }
        public string UsuarioAnalise { get; set; }
        public string Fone { get; set; }
        public Dominio.Infra.EnumStatusAtendWeb Status { get; set; }
        public DateTime DataHora { get; set; }
        public int? CodigoAtendimento { get; set; }
        public DateTime AnoMes { get; set; }
        public long CodigoUc { get; set; }
    }

    public class Crm2ViaMapper : ICrm2ViaMapper
    {
        public Crm2Via Novo(InserirCrm2ViaDTO dto)
        {
            var retDto = new Crm2Via
            {
                Id = dto.Id,
                UsuarioAnalise = dto.UsuarioAnalise,
                Fone = dto.Fone,
                Status = dto.Status,
                DataHora = dto.DataHora,
                CodigoAtendimento = dto.CodigoAtendimento,
                AnoMes = dto.AnoMes,
                CodigoUc = dto.CodigoUc
            };

            // The DTO has no CodigoAtendWeb or CodigoLogin, so every new entity starts with both
            // null whatever the caller sends.
            retDto.CodigoAtendWeb = null;
            retDto.CodigoLogin = null;

            return retDto;
        }
    }
}
