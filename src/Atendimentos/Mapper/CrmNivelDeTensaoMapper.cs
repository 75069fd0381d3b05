/*
 * Builds a new CrmNivelDeTensao entity from the insert DTO. AplicCrmNivelDeTensao then overwrites
 * some of its fields before saving.
 */
using Aplicacao.Atendimentos.NiveisDeTensao;
using Dominio.Atendimentos.NiveisDeTensao;
using System;

namespace Aplicacao.Atendimentos.Mapper
{
    public interface ICrmNivelDeTensaoMapper
    {
        public CrmNivelDeTensao Novo(InserirCrmNivelDeTensaoDTO dto);
    }

    public class CrmNivelDeTensaoMapper : ICrmNivelDeTensaoMapper
    {
        public CrmNivelDeTensao Novo(InserirCrmNivelDeTensaoDTO dto)
        {
            // Celular becomes Fone and Descricao becomes Observacao. DataHora is stamped with the
            // local time at mapping, and the web and login codes start null.
            CrmNivelDeTensao _dadosInseridos = new CrmNivelDeTensao()
            {
                CodigoUc = dto.CodigoUc,
                Observacao = dto.Descricao,
                CodigoAtendimento = dto.CodigoAtendimento,
                Fone = dto.Celular,
                DataHora = DateTime.Now,
                CodigoAtendimentoWeb = null,
                CodigoLogin = null,
                DescricaoHorario = dto.DescricaoHorario,
            };

            return _dadosInseridos;
        }
    }
}
