/*
 * Adds the general-module tables to the shared model: CRM parameters, supply requests with their
 * equipment and extra e-mails, tariff parameters, contracts, company location lookups, and
 * distributed-generation balance and history views.
 */
using Dominio.ModuloGeral;
using Dominio.ModuloGeral.Contratos;
using Microsoft.EntityFrameworkCore;

namespace Infra
{
    public partial class Contexto
    {
        partial void ConfigurarModuloGeral(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CrmUcAdd>();
            modelBuilder.Entity<ParamCrm>();
            modelBuilder.Entity<CalcItem>();
            modelBuilder.Entity<SolicitacaoFornecimento>();
            // The equipment rows of a supply request are keyed by the request sequence plus their
            // own Id, so numbering can restart for each request.
            modelBuilder.Entity<SolfornecEquipamentos>().HasKey(x => new { x.CodigoSequenciaSolFornec, x.Id });
            modelBuilder.Entity<SolfornecEmailAdd>().HasKey(x => new { x.CodigoSequenciaSolFornec, x.Id });
            // Email is required, so an extra e-mail row cannot be saved without an address.
            modelBuilder.Entity<SolfornecEmailAdd>().Property(x => x.Email).IsRequired();
            // One tariff parameter Id has one row for each start of validity.
            modelBuilder.Entity<TarifasIlpParam>().HasKey(x => new { x.Id, x.InicioVigencia });
            modelBuilder.Entity<ContratoAdesaoImpressao>();

            // The company's city and its state are looked up by code; a missing city is allowed.
            modelBuilder.Entity<UseEmpresas>().Ignore(x => x.UseCidades).Property(x => x.Id).ValueGeneratedNever();
            // The state is not a mapped navigation either, so the code has to look it up by its
            // code.
            modelBuilder.Entity<UseCidades>().Ignore(x => x.UseUf).Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<UseUf>().Property(x => x.Id).ValueGeneratedNever();

            // Credit balances and generation history of distributed-generation units, as the repository returns them.
            modelBuilder.Entity<DadosSaldoGd>().HasKey(x => x.CodigoUc);
            modelBuilder.Entity<DadosSaldoGd>().Property(x => x.CodigoUc).ValueGeneratedNever();
            // Expiring balances are kept one row per unit and year-month.
            modelBuilder.Entity<DadosSaldoGdVencimento>().HasKey(x => new { x.CodigoUc, x.AnoMes });
            modelBuilder.Entity<DadosSaldoGdVinculada>().HasKey(x => x.CodigoUc);
            modelBuilder.Entity<DadosSaldoGdVinculada>().Property(x => x.CodigoUc).ValueGeneratedNever();
            // These two history views get no explicit key here, so they depend on the Id
            // convention.
            modelBuilder.Entity<DadosHistoricoGeracao>();
            modelBuilder.Entity<DadosHistoricoGeracaoConsumo>();
        }
    }
}
