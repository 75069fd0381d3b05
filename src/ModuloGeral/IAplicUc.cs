/*
 * Contract for the broad consumer-unit service. It groups invoice, document, attendance-update,
 * outage and configuration operations, mostly keyed by a long unit code and an int consumer code.
 */
using Dominio;
using Dominio.ModuloGeral;
using System.Collections.Generic;
using System.Linq;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicUc : IAplicListaLongBase<UcView>
    {
        RetEmissaoDocumentosDTO EmissaoDocumentos(EmissaoDocumentosDTO dto);
        int RecuperarUltimoAnoAdimplencia();
        void ValidaImpressaoDeclaracaoQuitacaoDebitos(ValidaImpressaoDeclaracaoQuitacaoDebitosDTO dto);
        RetDadosInfoConsumoHistorico RecuperarDadosInfoConsumoHistorico(long codigoUc);
        RetInsereSolicitacaoCrmSolicitacoesDTO InsereSolicitacaoCrmSolicitacoes(InsereSolicitacaoCrmSolicitacoesDTO dto);
        void AtualizarAtendimentoCrmSolicitacoes(AtualizarAtendimentoCrmSolicitacoesDTO dto);
        void AtualizaTipoAtendWeb(AtualizaTipoAtendWebDTO dto);
        RetDadosDetalheFatura RecuperaDetalhesFatura(int codigoFatura);
        /// <summary>
        /// Returns IQueryable, so filtering and execution are left to the caller, unlike the list
        /// returned by RecuperarDesligamentosProgramadosPorEndereco.
        /// </summary>
        IQueryable<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramados(RecuperarDesligamentosProgramadosDTO dto);
        List<AvUcDTO> RecuperarAvUc(List<long> listaCodigoUc);
        /// <summary>
        /// Takes and returns the same DTO type, so callers get back a result object rather than
        /// nothing.
        /// </summary>
        AvUcDTO SalvarAvUc(AvUcDTO dto);

        AutenticacaoExternaAgencia RecuperarAutenticacaoExternaAgencia();
        string RecuperarUrlApiSeldavio();
        /// <summary>
        /// Exposes the connection string to callers as a plain string.
        /// </summary>
        string RecuperarConnectionString();
        UltimaFaturaPagaUc RecuperarUltimaFaturaPagaUc(long codigoUc, int codigoConsumidor);
        /// <summary>
        /// The year is nullable, so callers may omit it; what null selects is decided by the
        /// implementation.
        /// </summary>
        List<DadosRecuperarFaturasPorAnoDTO> RecuperarFaturasPorAno(long codigoUc, int codigoConsumidor, int? ano);
        void InserirDocsServicos(InserirDocsDTO dto);
        CodigoDeBarrasDTO GerarCodigoDeBarra(int codigoSequencial);
        HistoricoOutrasFaturasDTO RecuperarOutraFatura(int codigoSequencial);
        void AtualizarAtendimentoDeclaracaoQuitacaoDebitos(AtualizarAtendimentoQuitacaoDebitosDTO dto);
        bool VerificarRestricao2ViaFatura(long codigoUc, int codigoConsumidor, int codigoFatura);
        void AtualizarAtendimentoCrm2Via(AtualizarAtendimentoCrm2ViaDTO dto);
        void AtualizarAtendimentoTarifasFaturaFaturamentoCobranca(AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO dto);
        List<long> BuscaAvisosComFaturasAbertas(int codigoConsumidor);
        List<int> RecuperarAnosComFatura(long codigoUc);

        BuscarDadosUcFaleConoscoDTO BuscarDadosUcFaleConosco(long codigoUc);

        List<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramadosPorEndereco(DesligamentosProgramadosPorEnderecoDTO dto);
        /// <summary>
        /// Unlike the other consumer lookups, this one takes the consumer code as a string.
        /// </summary>
        List<ResBuscaAtendimentosComAnexos> BuscaAtendimentosComAnexos(string codigoConsumidor);
        void AtualizarAtendimentoAlteracaoCadastral(AtualizarAtendimentoAlteracaoCadastralDTO dto);
        List<int> RecuperarAnosComImposto(long codigoUc);

        /// <summary>
        /// Here the unit codes arrive as one string, whereas RecuperarAvUc takes a
        /// List&lt;long&gt;.
        /// </summary>
        List<VAtendimentoUc> VAtendimentoUc(string codigosUc);
    }
}
