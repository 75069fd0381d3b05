/*
 * Model configuration for bills, bill details, scheduled outages, their maneuvers, notice settings
 * and unit notice preferences; some DTO types are mapped as entities so repositories can query
 * them directly.
 */
using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;

namespace Infra
{
    public partial class Contexto
    {
        partial void ConfigurarUcFaturas(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<FaturaUc>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<DadosDetalheFatura>().Property(x => x.Id).ValueGeneratedNever();
            // Grupo and MicroGeracao are mapped as non-null columns.
            modelBuilder.Entity<DadosDetalheFatura>().Property(x => x.Grupo).IsRequired();
            modelBuilder.Entity<DadosDetalheFatura>().Property(x => x.MicroGeracao).IsRequired();
            modelBuilder.Entity<DadosDesligamentosProgramadosDTO>().Property(x => x.Id).ValueGeneratedNever();
            // A unit is linked once per outage; RecuperarDesligamentosProgramados reads outage
            // codes from here.
            modelBuilder.Entity<DesligamentoProgramadoUc>().HasKey(x => new { x.CodigoDesligamento, x.CodigoUc });
            modelBuilder.Entity<ManobraDesligamento>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<ParamEnvioDesligamento>().Property(x => x.Id).ValueGeneratedNever();
            // CodigoUc is both key and application-supplied, so SalvarAvUc can Find by it and Add
            // rows under the caller's code.
            modelBuilder.Entity<AvUcDTO>().HasKey(x => x.CodigoUc);
            modelBuilder.Entity<AvUcDTO>().Property(x => x.CodigoUc).ValueGeneratedNever();
        }
    }
}
