using System.Collections.Generic;

namespace Dominio.ModuloGeral
{
    /// <summary>
    /// Documents attached to an additional-unit request, all filed under one attendance and consumer.
    /// </summary>
    public class AdcionarCrmUcAddAnexosDTO
    {
        public int CodigoAtendimento { get; set; }
        public int CodigoConsumidor { get; set; }
        public List<CrmUcAddAnexoDTO> ListaAnexos { get; set; }
    }

    public class CrmUcAddAnexoDTO
    {
        public string Titulo { get; set; }
        public string NomeArquivo { get; set; }
        public byte[] Foto { get; set; }
    }
}
