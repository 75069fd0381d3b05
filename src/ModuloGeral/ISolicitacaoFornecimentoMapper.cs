/*
 * Declares a mapper that builds a new SolicitacaoFornecimento from an insertion DTO.
 */
using Dominio.ModuloGeral;

namespace Aplicacao.ModuloGeral
{
    public interface ISolicitacaoFornecimentoMapper
    {
        SolicitacaoFornecimento Novo(InserirSolicitacaoFornecimentoDTO dto);
    }
}
