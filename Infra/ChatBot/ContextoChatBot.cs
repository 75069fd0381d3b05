/*
 * Maps the chatbot's entities and query DTOs into the shared model. Most DTOs are given an
 * explicit key, often the unit or bill code with database generation turned off, so
 * RepAtendChatBot can read them with Find by that code. Fields that RepAtendChatBot fills from the
 * consumer are ignored, so they get no column.
 */
using Dominio.ChatBot;
using Microsoft.EntityFrameworkCore;

namespace Infra
{
    public partial class Contexto
    {
        partial void ConfigurarChatBot(ModelBuilder modelBuilder)
        {
            // RepAtendChatBot.ProxIdAtendChatBot reads this sequence, and because Id below is
            // never generated, the caller has to take its value from there.
            modelBuilder.HasSequence<int>("SeqAtendChatBot");
            modelBuilder.Entity<AtendChatBot>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<FaturaChatBotDTO>().HasKey(x => x.CodigoFatura);
            modelBuilder.Entity<FaturaChatBotDTO>().Property(x => x.CodigoFatura).ValueGeneratedNever();
            modelBuilder.Entity<Reaviso>().Property(x => x.Id).ValueGeneratedNever();
            // A calendar has one row per self-reading period, told apart by the period's start
            // date.
            modelBuilder.Entity<DadosCalendarioLeituraChatBotDTO>().HasKey(x => new { x.CodigoCalendario, x.DataInicioAutoLeitura });
            modelBuilder.Entity<PermiteReligacoesDTO>().HasKey(x => x.CodigoUc);
            modelBuilder.Entity<PermiteReligacoesDTO>().Property(x => x.CodigoUc).ValueGeneratedNever();
            modelBuilder.Entity<DadosReligacaoDTO>().HasKey(x => x.CodigoUc);
            modelBuilder.Entity<DadosReligacaoDTO>().Property(x => x.CodigoUc).ValueGeneratedNever();
            modelBuilder.Entity<DadosEquipePostoAtendimentoWeb>().HasKey(x => x.CodigoEquipeWeb);
            modelBuilder.Entity<DadosEquipePostoAtendimentoWeb>().Property(x => x.CodigoEquipeWeb).ValueGeneratedNever();
            // This caps Observacao at 255 characters in the mapped column.
            modelBuilder.Entity<GeraReligacaoChatBotDTO>().Property(x => x.Observacao).HasMaxLength(255);
            modelBuilder.Entity<DadosServicoGeradoReligacaoChatBotDTO>().HasKey(x => x.CodigoServico);
            modelBuilder.Entity<InsereAtendimentoChatBotDTO>();
            modelBuilder.Entity<DadosPixDTO>().HasKey(x => x.CodigoFatura);
            modelBuilder.Entity<DadosPixDTO>().Property(x => x.CodigoFatura).ValueGeneratedNever();
            modelBuilder.Entity<DadosUcAtendChatBotDTO>().HasKey(x => x.CodigoUc);
            modelBuilder.Entity<DadosUcAtendChatBotDTO>().Property(x => x.CodigoUc).ValueGeneratedNever();
            // Nome has no column, and RepAtendChatBot sets it from the unit's consumer after each
            // lookup.
            modelBuilder.Entity<DadosUcAtendChatBotDTO>().Ignore(x => x.Nome);
            modelBuilder.Entity<DadosFlexPagDTO>().HasKey(x => x.CodigoUc);
            modelBuilder.Entity<DadosFlexPagDTO>().Property(x => x.CodigoUc).ValueGeneratedNever();
            // Name and CPF/CNPJ are likewise filled from the consumer by the repository, not read
            // from this table.
            modelBuilder.Entity<DadosFlexPagDTO>().Ignore(x => x.Nome).Ignore(x => x.Inscricao);
        }
    }
}
