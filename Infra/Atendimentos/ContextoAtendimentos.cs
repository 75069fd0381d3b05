/*
 * Adds the attendance and consumer-app tables to the shared EF Core model. Most entities use
 * conventions, and keys or generation rules are overridden only where listed.
 */
using Dominio.AppConsumidor.BandeirasTarifariasMensais;
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using Dominio.AppConsumidor.HistoricosDeConsumos;
using Dominio.AppConsumidor.HistoricosDeSolicitacoes;
using Dominio.AppConsumidor.Notificacoes;
using Dominio.AppConsumidor.Solicitacoes;
using Dominio.AppConsumidor.SolicitacoesManobrasUc;
using Dominio.Atendimentos;
using Dominio.Atendimentos.NiveisDeTensao;
using Microsoft.EntityFrameworkCore;

namespace Infra
{
    public partial class Contexto
    {
        partial void ConfigurarAtendimentos(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<BandeiraTarifariaMensal>();
            modelBuilder.Entity<CalendarioLeituraMensal>();
            modelBuilder.Entity<HistoricoDeConsumo>();
            // The database does not generate Id here, so the code that inserts a request history
            // row must set it.
            modelBuilder.Entity<HistoricoSolicitacoes>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<NotificacoesPush>();
            // CodigoSolicitacao is the key because the name does not follow the Id convention, and
            // the inserting code must also supply its value.
            modelBuilder.Entity<Solicitacoes>().HasKey(x => x.CodigoSolicitacao);
            modelBuilder.Entity<Solicitacoes>().Property(x => x.CodigoSolicitacao).ValueGeneratedNever();
            // A composite key lets the same Id appear once per unit.
            modelBuilder.Entity<SolicitacoesManUc>().HasKey(x => new { x.Id, x.CodigoUc });
            modelBuilder.Entity<Crm2Via>();
            modelBuilder.Entity<CrmLogsImpressao>();
            modelBuilder.Entity<CrmNivelDeTensao>();
        }
    }
}
