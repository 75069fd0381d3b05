using System;
using System.Collections.Generic;
using Dominio.Usuarios;

namespace Dominio.ChatBot
{
    public class RetDadosUcChatBotDTO
    {
        public int CodigoConsumidor { get; set; }
        public bool AvisoCorte { get; set; }
        public DateTime DataCorte { get; set; }
    }

    public class DadosCorteChatBotDTO
    {
        public int QtdeReavisos { get; set; }
        public DateTime DataCorte { get; set; }
    }

    public class DadosDebitoChatBotDTO
    {
        public List<FaturaChatBotDTO> ListaFaturaChatBotDto { get; set; }
    }

    /// <summary>
    /// A bill of the unit, open until paid; CodigoFatura is the code RecuperarDadosPix takes.
    /// </summary>
    public class FaturaChatBotDTO
    {
        public int CodigoFatura { get; set; }
        public decimal ValorTotal { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoConsumidor { get; set; }
        public bool Aberta { get; set; }
    }

    /// <summary>
    /// A re-notice of a bill, with the cut-off date it announces; pending while the bill is open.
    /// </summary>
    public class Reaviso
    {
        public int Id { get; set; }
        public int CodigoFatura { get; set; }
        public DateTime DataCorte { get; set; }
    }

    public class DadosTotalDebitosDTO
    {
        public decimal TotalDebitos { get; set; }
        public int QtdeFaturas { get; set; }
    }

    /// <summary>
    /// The period in which the consumer may send a self-reading.
    /// </summary>
    public class DadosCalendarioLeituraChatBotDTO
    {
        public int CodigoCalendario { get; set; }
        public DateTime DataInicioAutoLeitura { get; set; }
        public DateTime DataFimAutoLeitura { get; set; }
    }

    public class DadosParaReligacaoChatBotDTO
    {
        public bool ReligacaoPendente { get; set; }
        public DateTime DataPrazoReligPendente { get; set; }
        public bool PermiteReligacao { get; set; }
        public DateTime DataPrazoReligNormal { get; set; }
        public DateTime DataPrazoReligUrgente { get; set; }
        public string CustoReligNormal { get; set; }
        public string CustoReligUrgente { get; set; }
    }

    public class PermiteReligacoesDTO
    {
        public long CodigoUc { get; set; }
        public bool UcPodeReligarEmConfianca { get; set; }
    }

    public class DadosReligacaoDTO
    {
        public long CodigoUc { get; set; }
        public DateTime DataPrazoReligacaoNormal { get; set; }
        public DateTime DataPrazoReligacaoUrgencia { get; set; }
        public decimal ValorReligacaoNormal { get; set; }
        public decimal ValorReligacaoUrgencia { get; set; }
    }

    public class GerarReligacaoChatBotDTO
    {
        public long CodigoUc { get; set; }
        /// <summary>
        /// "S" asks for an urgent reconnection; anything else is normal.
        /// </summary>
        public string Urgencia { get; set; }
        public string Observacao { get; set; }
    }

    /// <summary>
    /// The reconnection process; DataPrazo is the deadline of its type when it was ordered.
    /// </summary>
    public class GeraReligacaoChatBotDTO
    {
        public int Id { get; set; }
        public DateTime DataPrazo { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoEquipeAtendimentoWeb { get; set; }
        public TipoReligacao TipoReligacao { get; set; }
        public DateTime DataHoraGeracao { get; set; }
        public char LigacaoEmConfianca { get; set; }
        public string Observacao { get; set; }
    }

    public class DadosEquipePostoAtendimentoWeb
    {
        public int CodigoEquipeWeb { get; set; }
        public int CodigoPostoAtendimentoWeb { get; set; }
    }

    /// <summary>
    /// The service order a reconnection process generates; its request is the process itself.
    /// </summary>
    public class DadosServicoGeradoReligacaoChatBotDTO
    {
        public int CodigoServico { get; set; }
        public int CodigoSolicitacao { get; set; }
    }

    public class DadosConsumidorReligacaoDTO
    {
        public int CodigoConsumidor { get; set; }
        public string Nome { get; set; }
        public string Inscricao { get; set; }
    }

    public class InsereAtendimentoChatBotDTO
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public int CodigoClassificacao { get; set; }
        public int CodigoSubClassificacao { get; set; }
        public int Detalhe { get; set; }
        public char GeraServico { get; set; }
        public int CodigoServico { get; set; }
        public string Descricao { get; set; }
        public string Procedente { get; set; }
        public int? CodigoSolicitacaoOrigem { get; set; }
        public int Origem { get; set; }
        public int CodigoSolicitacao { get; set; }
        public int CodigoProcesso { get; set; }
        public int CodigoConsumidor { get; set; }
        public string Requerente { get; set; }
        public string InscricaoRequerente { get; set; }
        public string FoneRequerente { get; set; }
        public string ServicoSemUC { get; set; }
        public int CodigoPostoAtendimento { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
    }

    /// <summary>
    /// PIX payment data of one bill.
    /// </summary>
    public class DadosPixDTO
    {
        public int CodigoFatura { get; set; }
        public string CodigoPix { get; set; }
        public decimal Valor { get; set; }
    }

    public class GeraProtocoloInsereAtendChatBotDTO
    {
        public long CodigoUc { get; set; }
    }

    /// <summary>
    /// Name (the consumer's) and contact phone (stored per unit) of a unit.
    /// </summary>
    public class DadosUcAtendChatBotDTO
    {
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public string Fone { get; set; }
    }

    public class CodigoUltimaFaturaDTO
    {
        public int CodigoFatura { get; set; }
    }

    /// <summary>
    /// Customer and delivery address data the payment link needs; name and CPF/CNPJ are the consumer's.
    /// </summary>
    public class DadosFlexPagDTO
    {
        public long CodigoUc { get; set; }
        public string Nome { get; set; }
        public EnumTipoInscricao TipoInscricao { get; set; }
        public string Inscricao { get; set; }
        public DateTime DataNascimento { get; set; }
        public string Email { get; set; }
        public string EnderecoEnt { get; set; }
        public int NumeroEndereco { get; set; }
        public string BairroEnt { get; set; }
        public string CepEnt { get; set; }
        public string CidadeEnt { get; set; }
        public string UfEnt { get; set; }
    }

    public class RecuperarLinkPagtoFlexpagDTO
    {
        public string Link { get; set; }
    }
}
