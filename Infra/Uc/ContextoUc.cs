using Dominio.ModuloGeral;
using Microsoft.EntityFrameworkCore;

namespace Infra
{
    public partial class Contexto
    {
        partial void ConfigurarUc(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Consumidor>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<Uc>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<Uc>().HasOne(x => x.Consumidor).WithMany().HasForeignKey(x => x.CodigoConsumidor);
            modelBuilder.Entity<UseSistemas>().Property(x => x.Id).ValueGeneratedNever();
            modelBuilder.Entity<AutenticacaoExternaAgencia>();
        }
    }
}
