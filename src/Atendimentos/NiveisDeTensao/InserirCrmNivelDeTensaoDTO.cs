/*
 * Input for creating a CrmNivelDeTensao record. The service formats DataHoraOcorrencia and
 * Descricao into the stored description, replacing DescricaoHorario.
 */
using System;

namespace Aplicacao.Atendimentos.NiveisDeTensao
{
    public class InserirCrmNivelDeTensaoDTO
    {
        public long CodigoUc { get; set; }
        public string Celular { get; set; }
        public string Descricao { get; set; }
        public DateTime DataHoraOcorrencia { get; set; }
        public int? CodigoAtendimento { get; set; }
        public string DescricaoHorario { get; set; }
        public string FormaComunicacaoCons { get; set; }
    }
}
