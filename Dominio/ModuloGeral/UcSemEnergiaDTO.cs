/*
 * Whether a unit is without power, with the request code and the expected return time.
 */
using System;

namespace Dominio.ModuloGeral
{
    public class UcSemEnergiaDTO
    {
        public int CodigoSolicitacao { get; set; }
        public DateTime PrevisaoRetorno { get; set; }
        public bool SemEnergia { get; set; }
    }
}
