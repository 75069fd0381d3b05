/*
 * Connection log entity, its repository contract and the DTO a caller fills to save one. The DTO
 * carries the entity's type, note, IP, machine and user fields, but not Id, DataHora or Digito.
 */
using System;
using Dominio.Infra;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// One connection (log-in) record.
    /// </summary>
    public class LogConexao
    {
        public int Id { get; set; }
        public DateTime DataHora { get; set; }
        public int Digito { get; set; }
        /// <summary>
        /// An enum value; EnumeradoresHelper.RecuperarDescricaoEnum renders Login as "LOGIN".
        /// </summary>
        public TipoLogsConexao Tipo { get; set; }
        public string Observacao { get; set; }
        public string IP { get; set; }
        public string Maquina { get; set; }
        /// <summary>
        /// Usuario.Id; null when no user is known.
        /// </summary>
        public Guid? CodigoAvUsuario { get; set; }
    }

    public interface IRepLogConexao : IRepositorioBase<LogConexao>
    {
    }

    public class SalvarLogConexaoDTO
    {
        public TipoLogsConexao Tipo { get; set; }
        public string Observacao { get; set; }
        public string IP { get; set; }
        public string Maquina { get; set; }
        public Guid? CodigoAvUsuario { get; set; }
    }
}
