using System;
using Dominio.Infra;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// A request made on the web for a unit (Id is CodigoAtendWeb), and the attendance record the
    /// CRM opened for it once linked.
    /// </summary>
    public class AtendWeb
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        public string Descricao { get; set; }
        public DateTime DataHora { get; set; }
        public int Tipo { get; set; }
        public EnumStatusAtendWeb Status { get; set; }
        public int? CodigoAtendimento { get; set; }
        /// <summary>
        /// The attendance this one was opened under, if any.
        /// </summary>
        public int? CodigoAtendimentoPai { get; set; }
    }

    /// <summary>
    /// A year for which a unit's debts are discharged, so its declaration may be printed.
    /// </summary>
    public class DeclaracaoQuitacaoDebitos
    {
        public long CodigoUc { get; set; }
        public int Ano { get; set; }
    }

    public class InsereSolicitacaoCrmSolicitacoesDTO
    {
        public long CodigoUc { get; set; }
        public string Fone { get; set; }
        public string Descricao { get; set; }
    }

    public class RetInsereSolicitacaoCrmSolicitacoesDTO
    {
        /// <summary>
        /// Code of the web attendance the request was recorded under.
        /// </summary>
        public int CodigoAtendWeb { get; set; }
    }

    /// <summary>
    /// Links a web request to the attendance record made for it.
    /// </summary>
    public class AtualizarAtendimentoCrmSolicitacoesDTO
    {
        public int CodigoAtendWeb { get; set; }
        public int CodigoAtendimento { get; set; }
    }

    public class AtualizaTipoAtendWebDTO
    {
        public int CodigoAtendWeb { get; set; }
        public int Tipo { get; set; }
    }

    public class AtualizarAtendimentoAlteracaoCadastralDTO
    {
        public int CodigoAtendWeb { get; set; }
        public int CodigoAtendimento { get; set; }
    }

    public class AtualizarAtendimentoCrm2ViaDTO
    {
        public int CodigoAtendWeb { get; set; }
        public int CodigoAtendimento { get; set; }
    }

    public class AtualizarAtendimentoQuitacaoDebitosDTO
    {
        public int CodigoAtendWeb { get; set; }
        public int CodigoAtendimento { get; set; }
    }

    public class AtualizarAtendimentoTarifasFaturaFaturamentoCobrancaDTO
    {
        public int CodigoAtendWeb { get; set; }
        public int CodigoAtendimento { get; set; }
    }

    public class InserirDocsDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoConsumidor { get; set; }
        public string Titulo { get; set; }
        public string NomeArquivo { get; set; }
        public byte[] Foto { get; set; }
    }

    public class BuscarDadosUcFaleConoscoDTO
    {
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
    }

    public class ResBuscaAtendimentosComAnexos
    {
        public int CodigoAtendimento { get; set; }
        public DateTime DataHora { get; set; }
        public string Titulo { get; set; }
    }

    public class VAtendimentoUc
    {
        public int CodigoAtendimento { get; set; }
        public long CodigoUc { get; set; }
        public DateTime DataHora { get; set; }
        public string Descricao { get; set; }
    }
}
