/*
 * Carries the data of a new supply request into AplicSolicitacaoFornecimento.Inserir. Inserir
 * turns the main fields into the header entity through the mapper and writes the three lists as
 * separate rows. The small classes below are the element types of those lists.
 */
using Dominio.ModuloGeral;
using System;
using System.Collections.Generic;

namespace Aplicacao.ModuloGeral
{
    public class InserirSolicitacaoFornecimentoDTO
    { 

        public int CodigoConsumidor {get;set;}
         public string Nome {get;set;}
        public string Inscricao {get;set;}
        public string Email {get;set;}
        public string FoneCelular {get;set;}
        public string Fone {get;set;}
        public string FaturaEmail {get;set;}
        public decimal AreaConstruida {get;set;}
        public int CodigoClasse {get;set;}
        public int CodigoSubclasse {get;set;}
        public string NumeroProdutorRural {get;set;}
        /// <summary>
        /// Non-nullable, so an unset value arrives as the default date (year 1), which Inserir
        /// replaces with 1 January 1900.
        /// </summary>
        public DateTime NumeroProdutorRuralValidade {get;set;}
        public long? CodigoNis {get;set;}
        /// <summary>
        /// When set, the mapper casts this number to EnumTipoBeneficio; when null the entity's
        /// benefit type is left unassigned.
        /// </summary>
        public int? TipoBeneficio {get;set;}
        public string CpfBeneficiario {get;set;}
        public string NomeBeneficiario {get;set;}
        public string CodigoDomicilio {get;set;}
        public int DiaVencimento {get;set;}
        public int CodigoRegiao {get;set;}
        public int CodigoBairro {get;set;}
        public int CodigoRua {get;set;}
        public int NumeroEndereco {get;set;}
        public string ComplementoEndereco {get;set;}
        public string Cep {get;set;}
        public decimal CoordenadasLat {get;set;}
        public decimal CoordenadasLong {get;set;}
        public int CodigoAtendimento {get;set;}
        /// <summary>
        /// Inserir iterates all three lists, so each must be non-null, even if empty.
        /// </summary>
        public List<SolicitacaoFornecimentoAnexosDTO> ListaSolicitacaoFornecimentoDocumentosAnexados { get; set; }
        public List<SolicitacaoFornecimentoEquiptosDTO> ListaSolicitacaoFornecimentoEquiptos { get; set; }
        public List<SolicitacaoFornecimentoEmailAddDTO> ListaSolicitacaoFornecimentoEmailAdd { get; set; }
        /// <summary>
        /// Null or empty becomes "N" in Inserir.
        /// </summary>
        public string PossuiComprovacaoCarga { get; set; }
        public string EstadoCivil { get; set; }
        public string Sexo { get; set; }
        public string Nacionalidade { get; set; }
    }

    public class SolicitacaoFornecimentoAnexosDTO
    {
        public string Titulo { get; set; }
        public string NomeArquivo { get; set; }
        public byte[] Foto { get; set; }
    }

    public class SolicitacaoFornecimentoEquiptosDTO
    {
        /// <summary>
        /// Used directly as the Id of the stored equipment row.
        /// </summary>
        public int CodigoEquipamento { get; set; }
        public int Qtde { get; set; }
        public int Watts { get; set; }
    }

    public class SolicitacaoFornecimentoEmailAddDTO
    {        
        public string Email { get; set; }
    }


}
