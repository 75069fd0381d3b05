using Dominio.ChatBot;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepAtendChatBot : RepositorioBase<AtendChatBot>, IRepAtendChatBot
    {
        public RepAtendChatBot(Contexto contexto) : base(contexto)
        {
        }

        public RetDadosUcChatBotDTO RecuperarDadosUc(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public DadosCorteChatBotDTO RecuperarDadosCorte(long codigoUc, int codigoConsumidor)
        {
            throw new NotImplementedException();
        }

        public List<FaturaChatBotDTO> RecuperaFaturasEmAberto(long codigoUc, int codigoConsumidor)
        {
            throw new NotImplementedException();
        }

        public DadosCalendarioLeituraChatBotDTO RecuperaDadosInformarAutoLeitura(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public DateTime CarregarDataPrazoReligacaoEmAberto(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public PermiteReligacoesDTO PermiteReligacoes(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public DadosReligacaoDTO CarregarDadosReligacao(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public DadosEquipePostoAtendimentoWeb BuscaDadosEquipePostoAtendimentoWeb()
        {
            throw new NotImplementedException();
        }

        public int GerarReligacaoChatBot(GeraReligacaoChatBotDTO dto)
        {
            throw new NotImplementedException();
        }

        public DadosServicoGeradoReligacaoChatBotDTO BuscaDadosServicoGeradoReligacaoChatBot(int codigoProcesso)
        {
            throw new NotImplementedException();
        }

        public int InsereAtendimentoChatBot(InsereAtendimentoChatBotDTO dto)
        {
            throw new NotImplementedException();
        }

        public DadosConsumidorReligacaoDTO BuscaDadosConsumidorParaReligacao(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public DadosPixDTO RecuperarDadosPix(int codigoFatura)
        {
            throw new NotImplementedException();
        }

        public int ProxIdAtendChatBot()
        {
            throw new NotImplementedException();
        }

        public DadosUcAtendChatBotDTO RecuperarDadosUcAtendChatBot(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public void VincularChatBotAtendWeb(int codigoAtendChatbot, int codigoAtendimento)
        {
            throw new NotImplementedException();
        }

        public DadosFlexPagDTO RecuperaDadosFlexPag(long codigoUc)
        {
            throw new NotImplementedException();
        }

        public CodigoUltimaFaturaDTO RecuperarUltimaFaturaUc(long codigoUc, int codigoConsumidor)
        {
            throw new NotImplementedException();
        }
    }
}
