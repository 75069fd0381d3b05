/*
 * Contract that builds a new CrmLogsImpressao entity from its insert DTO.
 */
using Dominio.Atendimentos;

namespace Aplicacao.Atendimentos
{
    public interface ICrmLogsImpressaoMapper
    {
        public CrmLogsImpressao Novo(InserirCrmLogsImpressaoDTO dto);
    }
}
