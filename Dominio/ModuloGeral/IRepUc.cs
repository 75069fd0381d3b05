/*
 * Repository contract for supply units, gathering the unit-centred reads and writes behind the
 * portal. These cover debt-clearance declarations, consumption history, bills and barcodes, CRM
 * requests and attendance updates, and scheduled outages with their maneuvers. They also cover
 * e-mail bill preferences and attendances with attachments. Most members take a unit code, a
 * consumer code or a DTO and return DTOs or lists of them.
 */
using System.Collections.Generic;
using System.Linq;
using Dominio.Usuarios;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    public class UcView
    {
    }

    public interface IRepUc : IRepositorioBase<Uc>
    {
        int RecuperarUltimoAnoAdimplencia();
        /// <summary>
        /// Throws when the declaration may not be printed for that unit and year.
        /// </summary>
        void ValidaImpressaoDeclaracaoQuitacaoDebitos(long codigoUc, int ano);
        void AtualizarAtendimentoDeclaracaoQuitacaoDebitos(AtualizarAtendimentoQuitacaoDebitosDTO dto);
        List<DadosConsumoHistorico> RecuperarDadosInfoConsumoHistorico(long codigoUc);
        RetInsereSolicitacaoCrmSolicitacoesDTO InsereSolicitacaoCrmSolicitacoes(InsereSolicitacaoCrmSolicitacoesDTO dto);
        void AtualizarAtendimentoCrmSolicitacoes(AtualizarAtendimentoCrmSolicitacoesDTO dto);
        void AtualizaTipoAtendWeb(AtualizaTipoAtendWebDTO dto);
        DadosDetalheFatura RecuperarDetalhesFatura(int codigoFatura);
        /// <summary>
        /// Returned as IQueryable, so filtering or paging the caller adds is translated into the
        /// same database query. It runs only when enumerated and needs the context still open; the
        /// maneuver query below behaves the same way.
        /// </summary>
        IQueryable<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramados(RecuperarDesligamentosProgramadosDTO dto);
        ParamEnvioDesligamento VerificaEnvioDesligamentoPorManobra();
        /// <summary>
        /// Maneuvers of the given outages; each row carries the Id of its outage.
        /// </summary>
        IQueryable<DadosDesligamentosProgramadosDTO> RecuperarManobrasDesligamentoProgramado(List<int> listaCodigoDesligamento);
        List<DadosDesligamentosProgramadosDTO> RecuperarDesligamentosProgramadosPorEndereco(DesligamentosProgramadosPorEnderecoDTO dto);
        List<AvUcDTO> RecuperarAvUc(List<long> listaCodigoUc);
        AvUcDTO SalvarAvUc(AvUcDTO dto);
        UltimaFaturaPagaUc RecuperarUltimaFaturaPagaUc(long codigoUc, int codigoConsumidor);
        /// <summary>
        /// ano is nullable here, unlike the int year ValidaImpressaoDeclaracaoQuitacaoDebitos
        /// takes.
        /// </summary>
        List<DadosRecuperarFaturasPorAnoDTO> RecuperarFaturasPorAno(long codigoUc, int codigoConsumidor, int? ano);
        CodigoDeBarrasDTO GerarCodigoDeBarra(int codigoSequencial);
        HistoricoOutrasFaturasDTO RecuperarOutraFatura(int codigoSequencial);
        bool VerificarRestricao2ViaFatura(long codigoUc, int codigoConsumidor, int codigoFatura);
        void AtualizarAtendimentoCrm2Via(AtualizarAtendimentoCrm2ViaDTO dto);
        void AtualizarAtendimentoTarifasFaturaFaturamentoCobranca(AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO dto);
        List<AvisoFaturaAberta> BuscaAvisosComFaturasAbertas(int codigoConsumidor, List<long> listaCodigoUc);
        List<AnoComFatura> RecuperarAnosComFatura(long codigoUc);
        List<AnoComImposto> RecuperarAnosComImposto(long codigoUc);
        /// <summary>
        /// Unlike the other members, which take a long or a List&lt;long&gt;, this takes the unit
        /// codes as a single string.
        /// </summary>
        List<VAtendimentoUc> VAtendimentoUc(string codigosUc);
        BuscarDadosUcFaleConoscoDTO BuscarDadosUcFaleConosco(long codigoUc);
        List<ResBuscaAtendimentosComAnexos> BuscaAtendimentosComAnexos(string inscricaoConsumidor);
        void AtualizarAtendimentoAlteracaoCadastral(AtualizarAtendimentoAlteracaoCadastralDTO dto);
        RetServicosSolicitadosDTO RecuperarServicosSolicitados(RecuperarServicosSolicitadosDTO dto);
        RetServicosSolicitadosDTO RecuperarAtendimentosFilho(int atendimentoPai);
    }
}
