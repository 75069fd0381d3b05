/*
 * Contract for the chatbot-facing service. Most reads are keyed by unit code, some also take a
 * consumer code, and the Pix lookup takes an invoice code.
 */
using Dominio.ChatBot;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ChatBot
{
    public interface IAplicAtendChatBot : IAplicListaBase<AtendChatBotView>
    {
        RetDadosUcChatBotDTO RecuperarDadosUc(long codigoUc);
        DadosDebitoChatBotDTO RecuperarDadosDebitos(long codigoUc, int codigoConsumidor);
        DadosCalendarioLeituraChatBotDTO RecuperaDadosInformarAutoLeitura(long codigoUc);
        DadosParaReligacaoChatBotDTO RecuperarDadosParaReligacao(long codigoUc);
        int GerarReligacaoChatBot(GerarReligacaoChatBotDTO dto);
        DadosPixDTO RecuperarDadosPix(int codigoFatura);
        /// <summary>
        /// Both this method and VincularChatBotAtendWeb work with int attendance codes: this one
        /// returns a code, and VincularChatBotAtendWeb takes a chatbot code and an attendance code.
        /// </summary>
        int GeraProtocoloInsereAtendChatBot(GeraProtocoloInsereAtendChatBotDTO dto);
        void VincularChatBotAtendWeb(int codigoAtendChatbot, int codigoAtendimento);
        CodigoUltimaFaturaDTO RecuperarUltimaFaturaUc(long codigoUc, int codigoConsumidor);
        DadosCorteChatBotDTO RecuperarDadosCorte(long codigoUc, int codigoConsumidor);
        DadosTotalDebitosDTO RecuperarDadosTotalDebitos(long codigoUc, int codigoConsumidor);
        RecuperarLinkPagtoFlexpagDTO RecuperarLinkPagtoFlexpag(long codigoUc);
    }
}
