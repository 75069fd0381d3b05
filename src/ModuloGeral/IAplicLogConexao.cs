/*
 * Contract for saving a connection log entry from its DTO.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicLogConexao : IAplicListaBase<LogConexaoView>
    {
        void SalvarLogConexao(SalvarLogConexaoDTO dto);
    }
}
