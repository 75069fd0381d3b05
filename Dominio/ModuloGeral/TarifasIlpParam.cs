using System;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Public-lighting settings of a municipality; several rows per Id (the region code), one per
    /// InicioVigencia.
    /// </summary>
    public class TarifasIlpParam
    {
        public int Id { get; set; }
        public DateTime InicioVigencia { get; set; }
        public string CorpoMensagemAv { get; set; }
        public string TituloMensagemAv { get; set; }
        public string GerarServicoAv { get; set; }
    }

    public class TarifasIlpParamView
    {
    }

    public interface IRepTarifasIlpParam : IRepositorioBase<TarifasIlpParam>
    {
    }

    public class RetDadosMsgIluminacaoPublicaDTO
    {
        public string CorpoMensagemAv { get; set; }
        public string TituloMensagemAv { get; set; }
    }
}
