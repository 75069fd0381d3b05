/*
 * Contract for inserting a supply request from its DTO.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicSolicitacaoFornecimento : IAplicListaBase<SolicitacaoFornecimentoView>
    {
        void Inserir(InserirSolicitacaoFornecimentoDTO dto);
    }
}
