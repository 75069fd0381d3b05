/*
 * Contract to insert a print log record from its DTO, returning an int, alongside the generic list
 * operations.
 */
using Aplicacao.Atendimentos.Mapper;
using Dominio.Atendimentos;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.Atendimentos
{
    public interface IAplicCrmLogsImpressao : IAplicListaBase<CrmLogsImpressaoView>
    {
        int Inserir(InserirCrmLogsImpressaoDTO dto);
    }
}
