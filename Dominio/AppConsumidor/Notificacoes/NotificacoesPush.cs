using System;
using System.Collections.Generic;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Dominio.AppConsumidor.Notificacoes
{
    /// <summary>
    /// A push notification sent to the app for a supply unit.
    /// </summary>
    public class NotificacoesPush
    {
        public int Id { get; set; }
        public long CodigoUc { get; set; }
        public string Titulo { get; set; }
        public string Texto { get; set; }
        public DateTime DataHora { get; set; }
    }

    public interface IRepNotificacoes : IRepositorioBase<NotificacoesPush>
    {
        List<NotificacoesPush> RecuperaNotificacoes(long codigoUc);
    }
}
