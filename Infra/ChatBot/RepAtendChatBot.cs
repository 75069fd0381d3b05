/*
 * Repository for the chatbot's attendance records that also answers the chatbot's questions about
 * a unit: open bills and re-notices, the self-reading period, reconnection rules and deadlines,
 * PIX and payment data, and the latest bill. Several unit lookups start with RecuperarUc, which
 * loads the unit with its consumer and throws when the code is unknown. When nothing is found, a
 * method returns the SemData sentinel or a default object, or throws an Exception with a
 * Portuguese message. GerarReligacaoChatBot and InsereAtendimentoChatBot save at once, but
 * VincularChatBotAtendWeb does not.
 */
using Dominio.ChatBot;
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepAtendChatBot : RepositorioBase<AtendChatBot>, IRepAtendChatBot
    {
        /// <summary>
        /// This value stands for "no date" in the results, and ConfigureConventions stores such
        /// values without a time zone.
        /// </summary>
        private static readonly DateTime SemData = new DateTime(1900, 01, 01);

        public RepAtendChatBot(Contexto contexto) : base(contexto)
        {
        }

        public RetDadosUcChatBotDTO RecuperarDadosUc(long codigoUc)
        {
            // An unknown unit throws inside RecuperarUc rather than returning an empty DTO.
            var uc = RecuperarUc(codigoUc);
            return new RetDadosUcChatBotDTO { CodigoConsumidor = uc.CodigoConsumidor };
        }

        /// <summary>
        /// Re-notices of the unit's open bills; DataCorte is the nearest cut-off, 1900-01-01 when there is none.
        /// </summary>
        public DadosCorteChatBotDTO RecuperarDadosCorte(long codigoUc, int codigoConsumidor)
        {
            // The join yields one date per re-notice, so a bill with two re-notices counts twice.
            // With three dates the count is 3 and DataCorte is the earliest. Min would throw on an
            // empty list, so that case is checked first.
            var datas = (from r in Contexto.Set<Reaviso>()
                         join f in FaturasEmAberto(codigoUc, codigoConsumidor) on r.CodigoFatura equals f.CodigoFatura
                         select r.DataCorte).ToList();
            return new DadosCorteChatBotDTO
            {
                QtdeReavisos = datas.Count,
                DataCorte = datas.Count > 0 ? datas.Min() : SemData
            };
        }

        public List<FaturaChatBotDTO> RecuperaFaturasEmAberto(long codigoUc, int codigoConsumidor)
        {
            // The bills are ordered by code so the chatbot lists them in a stable order.
            return FaturasEmAberto(codigoUc, codigoConsumidor).OrderBy(f => f.CodigoFatura).ToList();
        }

        /// <summary>
        /// The current or next self-reading period of the unit's reading calendar.
        /// </summary>
        public DadosCalendarioLeituraChatBotDTO RecuperaDadosInformarAutoLeitura(long codigoUc)
        {
            var uc = RecuperarUc(codigoUc);
            // Keeping periods whose end is today or later leaves the current and future periods,
            // and ordering by start picks the earliest of them.
            return Contexto.Set<DadosCalendarioLeituraChatBotDTO>()
                .Where(c => c.CodigoCalendario == uc.CodigoCalendario && c.DataFimAutoLeitura >= DateTime.Today)
                .OrderBy(c => c.DataInicioAutoLeitura)
                .FirstOrDefault() ?? throw new Exception("Não há período de autoleitura para esta unidade consumidora.");
        }

        public DateTime CarregarDataPrazoReligacaoEmAberto(long codigoUc)
        {
            // The latest process is the one with the highest Id. The cast to DateTime? makes an
            // empty result null rather than a default date, and null is then replaced by SemData.
            return Contexto.Set<GeraReligacaoChatBotDTO>()
                .Where(p => p.CodigoUc == codigoUc)
                .OrderByDescending(p => p.Id)
                .Select(p => (DateTime?)p.DataPrazo)
                .FirstOrDefault() ?? SemData;
        }

        /// <summary>
        /// A unit without a permission row may not be reconnected on trust.
        /// </summary>
        public PermiteReligacoesDTO PermiteReligacoes(long codigoUc)
        {
            // Without a row the answer is a new object that is not added to the context, so
            // nothing is saved.
            return Contexto.Set<PermiteReligacoesDTO>().Find(codigoUc)
                ?? new PermiteReligacoesDTO { CodigoUc = codigoUc, UcPodeReligarEmConfianca = false };
        }

        public DadosReligacaoDTO CarregarDadosReligacao(long codigoUc)
        {
            return Contexto.Set<DadosReligacaoDTO>().Find(codigoUc)
                ?? throw new Exception("Prazos e custos de religação não encontrados para esta unidade consumidora.");
        }

        public DadosEquipePostoAtendimentoWeb BuscaDadosEquipePostoAtendimentoWeb()
        {
            // When several rows exist, the lowest team code is used.
            return Contexto.Set<DadosEquipePostoAtendimentoWeb>().OrderBy(e => e.CodigoEquipeWeb).FirstOrDefault()
                ?? throw new Exception("Equipe e posto do atendimento web não cadastrados.");
        }

        /// <summary>
        /// Writes the process with the deadline of its type and the service order it generates.
        /// </summary>
        public int GerarReligacaoChatBot(GeraReligacaoChatBotDTO dto)
        {
            // The deadlines must exist, or this throws before anything is written.
            var prazos = CarregarDadosReligacao(dto.CodigoUc);
            dto.DataPrazo = dto.TipoReligacao == TipoReligacao.Urgente ? prazos.DataPrazoReligacaoUrgencia : prazos.DataPrazoReligacaoNormal;
            Contexto.Set<GeraReligacaoChatBotDTO>().Add(dto);
            // The first save has to run before the service row is built, since that row takes
            // dto.Id as its request code.
            Contexto.SaveChanges();
            Contexto.Set<DadosServicoGeradoReligacaoChatBotDTO>().Add(new DadosServicoGeradoReligacaoChatBotDTO { CodigoSolicitacao = dto.Id });
            Contexto.SaveChanges();
            return dto.Id;
        }

        public DadosServicoGeradoReligacaoChatBotDTO BuscaDadosServicoGeradoReligacaoChatBot(int codigoProcesso)
        {
            // Single throws when the process has no service row or has more than one.
            return Contexto.Set<DadosServicoGeradoReligacaoChatBotDTO>().Single(s => s.CodigoSolicitacao == codigoProcesso);
        }

        public int InsereAtendimentoChatBot(InsereAtendimentoChatBotDTO dto)
        {
            Contexto.Set<InsereAtendimentoChatBotDTO>().Add(dto);
            // The row is saved at once so that its Id can be returned to the caller.
            Contexto.SaveChanges();
            return dto.Id;
        }

        public DadosConsumidorReligacaoDTO BuscaDadosConsumidorParaReligacao(long codigoUc)
        {
            var consumidor = RecuperarUc(codigoUc).Consumidor;
            return new DadosConsumidorReligacaoDTO { CodigoConsumidor = consumidor.Id, Nome = consumidor.Nome, Inscricao = consumidor.Inscricao };
        }

        public DadosPixDTO RecuperarDadosPix(int codigoFatura)
        {
            return Contexto.Set<DadosPixDTO>().Find(codigoFatura)
                ?? throw new Exception("Dados do PIX não encontrados para esta fatura.");
        }

        public int ProxIdAtendChatBot()
        {
            // Each call takes the next value from SeqAtendChatBot. EF Core's scalar SqlQueryRaw
            // expects the column to be named "Value", and PostgreSQL does not give a value back if
            // it goes unused.
            return Contexto.Database.SqlQueryRaw<int>("SELECT nextval('\"SeqAtendChatBot\"')::int AS \"Value\"").AsEnumerable().Single();
        }

        public DadosUcAtendChatBotDTO RecuperarDadosUcAtendChatBot(long codigoUc)
        {
            var uc = RecuperarUc(codigoUc);
            // When the unit has no row, the result is a new DTO holding only the code and the
            // name, and it is not tracked for saving.
            var dados = Contexto.Set<DadosUcAtendChatBotDTO>().Find(codigoUc) ?? new DadosUcAtendChatBotDTO { CodigoUc = codigoUc };
            dados.Nome = uc.Consumidor.Nome;
            return dados;
        }

        public void VincularChatBotAtendWeb(int codigoAtendChatbot, int codigoAtendimento)
        {
            var atendimento = RecuperarPorId(codigoAtendChatbot) ?? throw new Exception("Atendimento do chatbot não encontrado.");
            // There is no SaveChanges here, so the link reaches the database only when the shared
            // context is saved later.
            atendimento.CodigoAtendimentoWeb = codigoAtendimento;
        }

        public DadosFlexPagDTO RecuperaDadosFlexPag(long codigoUc)
        {
            var uc = RecuperarUc(codigoUc);
            // The unit is loaded first, so an unknown unit throws before the payment row is looked
            // up.
            var dados = Contexto.Set<DadosFlexPagDTO>().Find(codigoUc)
                ?? throw new Exception("Dados de pagamento não encontrados para esta unidade consumidora.");
            dados.Nome = uc.Consumidor.Nome;
            dados.Inscricao = uc.Consumidor.Inscricao;
            return dados;
        }

        public CodigoUltimaFaturaDTO RecuperarUltimaFaturaUc(long codigoUc, int codigoConsumidor)
        {
            // Casting to int? makes Max return null on no bills instead of throwing, so the
            // missing case gets the message below. The latest bill is the one with the highest
            // code.
            var codigo = Contexto.Set<FaturaChatBotDTO>()
                .Where(f => f.CodigoUc == codigoUc && f.CodigoConsumidor == codigoConsumidor)
                .Max(f => (int?)f.CodigoFatura) ?? throw new Exception("Nenhuma fatura encontrada para esta unidade consumidora.");
            return new CodigoUltimaFaturaDTO { CodigoFatura = codigo };
        }

        private IQueryable<FaturaChatBotDTO> FaturasEmAberto(long codigoUc, int codigoConsumidor)
        {
            // The query stays composable: RecuperarDadosCorte joins it with re-notices, and
            // RecuperaFaturasEmAberto sorts it.
            return Contexto.Set<FaturaChatBotDTO>().Where(f => f.CodigoUc == codigoUc && f.CodigoConsumidor == codigoConsumidor && f.Aberta);
        }

        private Uc RecuperarUc(long codigoUc)
        {
            // The consumer is loaded with the unit because several callers read its code, name or
            // CPF/CNPJ.
            return Contexto.Set<Uc>().Include(u => u.Consumidor).FirstOrDefault(u => u.Id == codigoUc)
                ?? throw new Exception("Unidade consumidora não encontrada.");
        }
    }
}
