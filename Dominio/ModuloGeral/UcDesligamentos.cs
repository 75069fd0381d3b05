using System;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// A scheduled outage, or one maneuver of it (a maneuver carries the Id of its outage).
    /// </summary>
    public class DadosDesligamentosProgramadosDTO
    {
        public int Id { get; set; }
        public DateTime DataHoraInicio { get; set; }
        public DateTime DataHoraFim { get; set; }
        public string Endereco { get; set; }
        public string Observacao { get; set; }
    }

    /// <summary>
    /// A unit the scheduled outage reaches.
    /// </summary>
    public class DesligamentoProgramadoUc
    {
        public int CodigoDesligamento { get; set; }
        public long CodigoUc { get; set; }
    }

    /// <summary>
    /// One maneuver of a scheduled outage.
    /// </summary>
    public class ManobraDesligamento
    {
        public int Id { get; set; }
        public int CodigoDesligamento { get; set; }
        public DateTime DataHoraInicio { get; set; }
        public DateTime DataHoraFim { get; set; }
    }

    public class RecuperarDesligamentosProgramadosDTO
    {
        public long CodigoUc { get; set; }
    }

    public class DesligamentosProgramadosPorEnderecoDTO
    {
        /// <summary>
        /// Part of the address to look for.
        /// </summary>
        public string Endereco { get; set; }
    }

    /// <summary>
    /// How scheduled-outage notices are sent: by maneuver (1) and grouped ("S") or not.
    /// </summary>
    public class ParamEnvioDesligamento
    {
        public int Id { get; set; }
        public int FormaEnvioDesligamento { get; set; }
        public string AgrupaEnvioDesligamento { get; set; }
    }
}
