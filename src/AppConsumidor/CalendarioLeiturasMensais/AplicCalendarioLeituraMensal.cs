/*
 * Resolves a consumer unit to its reading calendar and returns that calendar's monthly reading
 * entries, building on the generic list base for the view type.
 */
using System;
using System.Collections.Generic;
using Dominio.AppConsumidor.CalendarioLeiturasMensais;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.AppConsumidor.CalendarioLeiturasMensais
{
    public class AplicCalendarioLeituraMensal : AplicListaBase<CalendarioLeituraMensal, IRepCalendarioLeituraMensal, CalendarioLeituraMensalView>, IAplicCalendarioLeituraMensal
    {
        private readonly IRepCalendarioLeituraMensal _repCalendarioLeituraMensal;

        public AplicCalendarioLeituraMensal(IUnitOfWork unitOfWork, IRepCalendarioLeituraMensal repCalendarioLeitura) : base(unitOfWork, repCalendarioLeitura)
        {
            _repCalendarioLeituraMensal = repCalendarioLeitura;
        }

        public List<CalendarioLeituraMensalDTO> RecuperarTodosPorCalendario(long codigoUc)
        {
            try
            {
                var _resultId = _repCalendarioLeituraMensal.RecuperarIdCalendario(codigoUc);
                // The calendar id from the lookup result is cast to int. An unknown unit raises an
                // exception with the message "UC não encontrada.".
                if (_resultId != null) return _repCalendarioLeituraMensal.RecuperarTodosPorCalendario((int)_resultId.CodigoCalendario);
                else throw new Exception("UC não encontrada.");
            }
            catch (Exception ex)
            {
                // Every failure, including the not-found case, reaches callers as a plain
                // Exception holding only the original message.
                throw new Exception(ex.Message);
            }
        }
    }
}
