/*
 * Model configuration for units, consumers, web requests, debt-clearance declarations and
 * consumption history, contributed to the shared Contexto through a partial method.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;

namespace Infra
{
    public partial class Contexto
    {
        partial void ConfigurarUc(ModelBuilder modelBuilder)
        {
            // Keys of these entities are supplied by the application, not generated by the
            // database.
            modelBuilder.Entity<Consumidor>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<Uc>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<Uc>().HasOne(x => x.Consumidor).WithMany().HasForeignKey(x => x.CodigoConsumidor);
            modelBuilder.Entity<UseSistemas>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<AutenticacaoExternaAgencia>();
            // Codes of new web requests come from a sequence, so the insert knows its code before the save.
            modelBuilder.Entity<AtendWeb>().Property(x => x.Id).UseHiLo("AtendWebSequencia");
            // One declaration per unit and year; RecuperarUltimoAnoAdimplencia and
            // ValidaImpressaoDeclaracaoQuitacaoDebitos query by these columns.
            modelBuilder.Entity<DeclaracaoQuitacaoDebitos>().HasKey(x => new { x.CodigoUc, x.Ano });
            modelBuilder.Entity<ResBuscaAtendimentosComAnexos>().HasKey(x => new { x.CodigoAtendimento, x.Titulo });
            modelBuilder.Entity<DadosConsumoHistorico>().HasKey(x => new { x.CodigoUc, x.AnoMes });
            // MediaMensal has no column; RecuperarDadosInfoConsumoHistorico fills it in memory.
            modelBuilder.Entity<DadosConsumoHistorico>().Ignore(x => x.MediaMensal);
        }
    }
}
