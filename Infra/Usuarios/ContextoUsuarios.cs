/*
 * Registers users, connection logs and former unit links on Contexto; UcAntigaConsumidor allows
 * one row per Inscricao and unit pair.
 */
using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Microsoft.EntityFrameworkCore;

namespace Infra
{
    public partial class Contexto
    {
        partial void ConfigurarUsuarios(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Usuario>();
            modelBuilder.Entity<LogConexao>();
            modelBuilder.Entity<UcAntigaConsumidor>().HasKey(x => new { x.Inscricao, x.CodigoUc });
        }
    }
}
