/*
 * Serves the chatbot channel. It reads a consumer unit's data, open invoices, cut-off notices, PIX
 * data and reconnection eligibility from one repository, and writes reconnections, chatbot
 * protocols and links to web service records. GerarReligacaoChatBot is the multi-step write: it
 * creates the reconnection process, looks up the service it generated, builds an atendimento from
 * that and inserts it, all inside one TransactionScope. The payment-link path sends the unit's
 * registration data to FlexPag and shortens the returned URL, falling back to the long URL if
 * shortening fails.
 */
using Dominio.ChatBot;
using System;
using System.Linq;
using Seldavio.FlexPag.Client;
using Seldavio.FlexPag.Client.DTOs;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;
using Seldavio.EncurtadorLinkClient;
using System.Transactions;

namespace Aplicacao.ChatBot
{
    public class AplicAtendChatBot : AplicListaBase<AtendChatBot, IRepAtendChatBot, AtendChatBotView>, IAplicAtendChatBot
    {
        private readonly IRepAtendChatBot _repAtendChatBot;        

        public AplicAtendChatBot(IUnitOfWork unitOfWork, IRepAtendChatBot repAtendChatBot) : base(unitOfWork, repAtendChatBot)
        {
            _repAtendChatBot = repAtendChatBot;
        }

        public RetDadosUcChatBotDTO RecuperarDadosUc(long codigoUc)
        {
            var retDto = _repAtendChatBot.RecuperarDadosUc(codigoUc);
            // The cut-off lookup needs CodigoConsumidor from the first query, so the two calls
            // cannot be swapped.
            var dadosCorte = _repAtendChatBot.RecuperarDadosCorte(codigoUc, retDto.CodigoConsumidor);
            // Any positive reminder count marks a cut-off notice: 2 gives true, 0 gives false.
            retDto.AvisoCorte = dadosCorte.QtdeReavisos > 0;
            retDto.DataCorte = dadosCorte.DataCorte;
            return retDto;
        }

        public DadosDebitoChatBotDTO RecuperarDadosDebitos(long codigoUc, int codigoConsumidor)
        {
            var retDto = new DadosDebitoChatBotDTO();
            var lista = _repAtendChatBot.RecuperaFaturasEmAberto(codigoUc, codigoConsumidor);
            retDto.ListaFaturaChatBotDto = lista;
            return retDto;
        }

        public DadosTotalDebitosDTO RecuperarDadosTotalDebitos(long codigoUc, int codigoConsumidor)
        {
            var retDto = new DadosTotalDebitosDTO();
            var lista = _repAtendChatBot.RecuperaFaturasEmAberto(codigoUc, codigoConsumidor);
            // Runs the same query as RecuperarDadosDebitos, reduced to a sum and a count; with no
            // open invoices both are 0.
            retDto.TotalDebitos = lista.Sum(s => s.ValorTotal);
            retDto.QtdeFaturas = lista.Count;
            return retDto;
        }

        public Dominio.ChatBot.DadosCalendarioLeituraChatBotDTO RecuperaDadosInformarAutoLeitura(long codigoUc)
        {
            return _repAtendChatBot.RecuperaDadosInformarAutoLeitura(codigoUc);
        }
        public DadosParaReligacaoChatBotDTO RecuperarDadosParaReligacao(long codigoUc)
        {
            var retDto = new DadosParaReligacaoChatBotDTO();

            var dataReligacaoEmAberto = _repAtendChatBot.CarregarDataPrazoReligacaoEmAberto(codigoUc);

            // A date different from the fixed date compared here counts as an open reconnection,
            // whose deadline is returned as is.
            retDto.ReligacaoPendente = dataReligacaoEmAberto != new DateTime(1900, 01, 01);
            retDto.DataPrazoReligPendente = dataReligacaoEmAberto;
            // Starts false so a pending reconnection, or a unit that is not allowed, returns
            // without dates or costs filled.
            retDto.PermiteReligacao = false;

            if (!retDto.ReligacaoPendente)
            {
                // Eligibility is checked only when nothing is pending, and the price and deadline
                // query runs only when the unit may be reconnected.
                var podeReligar = _repAtendChatBot.PermiteReligacoes(codigoUc);

                retDto.PermiteReligacao = podeReligar.UcPodeReligarEmConfianca;

                if (retDto.PermiteReligacao)
                {
                    var dadosReligacao = _repAtendChatBot.CarregarDadosReligacao(codigoUc);

                    retDto.DataPrazoReligNormal = dadosReligacao.DataPrazoReligacaoNormal;
                    retDto.DataPrazoReligUrgente = dadosReligacao.DataPrazoReligacaoUrgencia;
                    retDto.CustoReligNormal = dadosReligacao.ValorReligacaoNormal.ToString();
                    retDto.CustoReligUrgente = dadosReligacao.ValorReligacaoUrgencia.ToString();
                }
            }

            return retDto;
        }

        public int GerarReligacaoChatBot(GerarReligacaoChatBotDTO dto)
        {
            var dadosEquipe = _repAtendChatBot.BuscaDadosEquipePostoAtendimentoWeb();
            // An empty or null observation falls back to a fixed text.
            var observacao = string.IsNullOrEmpty(dto.Observacao) ? "GERADO ATRAVÉS DO CHATBOT" : dto.Observacao;

            // Only a caller text can exceed 255 characters, so the trim reads dto.Observacao: a
            // 300-character note keeps its first 255.
            if (observacao.Length > 255)
                observacao = dto.Observacao.Substring(0, 255);

            var dtoLigacao = new GeraReligacaoChatBotDTO
            {
                CodigoUc = dto.CodigoUc,
                CodigoEquipeAtendimentoWeb = dadosEquipe.CodigoEquipeWeb,
                TipoReligacao = dto.Urgencia == "S" ? TipoReligacao.Urgente : TipoReligacao.Normal,
                DataHoraGeracao = DateTime.Now,
                LigacaoEmConfianca = 'S',
                Observacao = observacao
            };

            int codigoAtendimento = 0;

            // The process insert and the atendimento insert share one scope. If any step throws
            // before Complete, disposing the scope aborts the ambient transaction, so work
            // enlisted in it is rolled back.
            using (TransactionScope transacao = new TransactionScope())
            {
                int codigoProcesso = _repAtendChatBot.GerarReligacaoChatBot(dtoLigacao);
                PersistirTransacao();
                // The service lookup needs the process code returned by the first insert, so it
                // must follow it.
                var dadosServicoGerado = _repAtendChatBot.BuscaDadosServicoGeradoReligacaoChatBot(codigoProcesso);
                var dtoInsereAtend = MontaDtoInsereAtendimento(dto, dadosServicoGerado, codigoProcesso, dadosEquipe);
                codigoAtendimento = _repAtendChatBot.InsereAtendimentoChatBot(dtoInsereAtend);
                PersistirTransacao();
                transacao.Complete();
            }

            return codigoAtendimento;
        }

        /// <summary>
        /// Builds the atendimento for the generated reconnection, adding the consumer's code, name
        /// and inscription from a further repository lookup.
        /// </summary>
        private InsereAtendimentoChatBotDTO MontaDtoInsereAtendimento(GerarReligacaoChatBotDTO dto, DadosServicoGeradoReligacaoChatBotDTO dadosServicoGerado, int codigoProcesso, DadosEquipePostoAtendimentoWeb dadosEquipePostoAtendimentoWeb)
        {
            var buscaDadosConsumidor = _repAtendChatBot.BuscaDadosConsumidorParaReligacao(dto.CodigoUc);

            var retDto = new InsereAtendimentoChatBotDTO()
            {
                CodigoUc = dto.CodigoUc,
                CodigoClassificacao = 30,
                CodigoSubClassificacao = 2,
                Detalhe = dto.Urgencia == "S" ? 1 : 0,
                GeraServico = 'S',
                CodigoServico = dadosServicoGerado.CodigoServico,
                Descricao = dto.Urgencia == "S" ? "Religação Urgente" : "Religação Normal",
                Procedente = "X",
                CodigoSolicitacaoOrigem = null,
                Origem = 3,
                CodigoSolicitacao = dadosServicoGerado.CodigoSolicitacao,
                CodigoProcesso = codigoProcesso,
                CodigoConsumidor = buscaDadosConsumidor.CodigoConsumidor,
                Requerente = buscaDadosConsumidor.Nome,
                InscricaoRequerente = buscaDadosConsumidor.Inscricao,
                FoneRequerente = " ",
                ServicoSemUC = "N",
                CodigoPostoAtendimento = dadosEquipePostoAtendimentoWeb.CodigoPostoAtendimentoWeb,
                DataInicial = DateTime.Now,
                DataFinal = DateTime.Now,
            };

            return retDto;
        }

        public DadosPixDTO RecuperarDadosPix(int codigoFatura)
        {
            return _repAtendChatBot.RecuperarDadosPix(codigoFatura);
        }

        public int GeraProtocoloInsereAtendChatBot(GeraProtocoloInsereAtendChatBotDTO dto)
        {
            // Creates a chatbot protocol record for the unit and returns its composite Id.
            var retAtend = new AtendChatBot();

            int sequenciaAtendimento = _repAtendChatBot.ProxIdAtendChatBot();

            var dadosUc = _repAtendChatBot.RecuperarDadosUcAtendChatBot(dto.CodigoUc);

            retAtend.CodigoUc = dto.CodigoUc;
            retAtend.Nome = dadosUc.Nome;
            retAtend.Fone = dadosUc.Fone;
            retAtend.DataHora = DateTime.Now;
            // Ano is the two-digit year parsed as a number, so a year whose last two digits are 07
            // gives 7.
            retAtend.Ano = Convert.ToInt32(retAtend.DataHora.ToString("yy"));
            // Id concatenates the sequence with Ano: sequence 57 and Ano 24 give 5724, while Ano 7
            // gives 577. A concatenation beyond int range makes Convert.ToInt32 throw.
            retAtend.Id = Convert.ToInt32(sequenciaAtendimento.ToString() + retAtend.Ano.ToString());

            _repAtendChatBot.Inserir(retAtend);
            PersistirTransacao();

            return retAtend.Id;
        }
        public void VincularChatBotAtendWeb(int codigoAtendChatbot, int codigoAtendimento)
        {
            _repAtendChatBot.VincularChatBotAtendWeb(codigoAtendChatbot, codigoAtendimento);
            PersistirTransacao();
        }

        public RecuperarLinkPagtoFlexpagDTO RecuperarLinkPagtoFlexpag(long codigoUc)
        {
            var dados = _repAtendChatBot.RecuperaDadosFlexPag(codigoUc);

            var cliente = new GerarUrlPagamentoClienteDTO()
            {
                Nome = dados.Nome,
                TipoDocumento = dados.TipoInscricao.Equals(Dominio.Usuarios.EnumTipoInscricao.J) ? "J" : "F",
                CpfCnpj = dados.Inscricao,
                DataNascimento = dados.DataNascimento,
                Email = dados.Email,
                Endereco = new GerarUrlPagamentoClienteEnderecoDTO()
                {
                    Logradouro = dados.EnderecoEnt,
                    Bairro = dados.BairroEnt,
                    Cep = dados.CepEnt,
                    Municipio = dados.CidadeEnt,
                    Numero = dados.NumeroEndereco.ToString(),
                    Uf = dados.UfEnt
                }
            };

            var url = FlexPagClient.GerarUrlPagamento(new GerarUrlPagamentoDTO()
            {
                IsCallCpfCnpj = "true",
                Cliente = cliente,
                Uc = new GerarUrlPagamentoUcDTO()
                {
                    Uc = codigoUc.ToString()
                }
            });

            // A shortening failure does not block the response; the caller then gets the full
            // FlexPag URL.
            var urlEncurtada = EncurtarUrl(url);

            return new RecuperarLinkPagtoFlexpagDTO() { Link = urlEncurtada };
        }

        private string EncurtarUrl(string url)
        {
            // Any exception from creating the client or shortening is swallowed, and the original
            // URL is returned unchanged.
            try
            {
                EncurtadorLinkClient encurtador = new EncurtadorLinkClient();
                return encurtador.Encurtar(url);
            }
            catch
            {
                return url;
            }
        }

        public CodigoUltimaFaturaDTO RecuperarUltimaFaturaUc(long codigoUc, int codigoConsumidor)
        {
            return _repAtendChatBot.RecuperarUltimaFaturaUc(codigoUc, codigoConsumidor);
        }

        public DadosCorteChatBotDTO RecuperarDadosCorte(long codigoUc, int codigoConsumidor)
        {
            return _repAtendChatBot.RecuperarDadosCorte(codigoUc, codigoConsumidor);
        }
    }
}
