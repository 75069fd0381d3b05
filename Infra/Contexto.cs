using System;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Infra
{
    /// <summary>
    /// EF Core context on PostgreSQL; each part of the model is configured in its own file.
    /// </summary>
    public partial class Contexto : DbContext, IUnitOfWork
    {
        public Contexto(DbContextOptions<Contexto> options) : base(options)
        {
        }

        public void Commit()
        {
            SaveChanges();
        }

        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // The code stores DateTime.Now and 1900-01-01 as "no date": local times without a zone.
            configurationBuilder.Properties<DateTime>().HaveColumnType("timestamp without time zone");
            configurationBuilder.Properties<DateTime?>().HaveColumnType("timestamp without time zone");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            ConfigurarUsuarios(modelBuilder);
            ConfigurarUc(modelBuilder);
            ConfigurarUcFaturas(modelBuilder);
            ConfigurarModuloGeral(modelBuilder);
            ConfigurarChatBot(modelBuilder);
            ConfigurarAtendimentos(modelBuilder);
        }

        partial void ConfigurarUsuarios(ModelBuilder modelBuilder);
        partial void ConfigurarUc(ModelBuilder modelBuilder);
        partial void ConfigurarUcFaturas(ModelBuilder modelBuilder);
        partial void ConfigurarModuloGeral(ModelBuilder modelBuilder);
        partial void ConfigurarChatBot(ModelBuilder modelBuilder);
        partial void ConfigurarAtendimentos(ModelBuilder modelBuilder);
    }
}
