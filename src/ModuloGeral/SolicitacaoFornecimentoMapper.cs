/*
 * Copies an InserirSolicitacaoFornecimentoDTO field by field into a new SolicitacaoFornecimento
 * header entity. It also stamps values the caller does not supply: the initial status, the current
 * local time and a blank analyst. Several text fields fall back to a single space, so those
 * columns get " " instead of null.
 */
using Dominio.ModuloGeral;
using System;

namespace Aplicacao.ModuloGeral
{
    public class SolicitacaoFornecimentoMapper : ISolicitacaoFornecimentoMapper
    {
        public SolicitacaoFornecimentoMapper()
        {
        }

        public SolicitacaoFornecimento Novo(InserirSolicitacaoFornecimentoDTO dto)
        {
            SolicitacaoFornecimento e = new SolicitacaoFornecimento();
            e.CodigoConsumidor = dto.CodigoConsumidor;
            e.Nome = dto.Nome;
            e.Inscricao = dto.Inscricao;
            e.Email = dto.Email;
            e.FoneCelular = dto.FoneCelular;
            e.Fone = dto.Fone;
            e.FaturaEmail = dto.FaturaEmail;
            e.AreaConstruida = dto.AreaConstruida;
            e.CodigoClasse = dto.CodigoClasse;
            e.CodigoSubclasse = dto.CodigoSubclasse;
            e.NumeroProdutorRural = dto.NumeroProdutorRural ?? " ";
            e.NumeroProdutorRuralValidade = dto.NumeroProdutorRuralValidade;
            e.CodigoNis = dto.CodigoNis;
            // A null TipoBeneficio leaves the entity's property at whatever default the entity
            // gives it.
            if (dto.TipoBeneficio.HasValue)
                e.TipoBeneficio = (Dominio.Infra.EnumTipoBeneficio)dto.TipoBeneficio.Value;
            e.CpfBeneficiario = dto.CpfBeneficiario;
            e.NomeBeneficiario = dto.NomeBeneficiario ?? " ";
            e.CodigoDomicilio = dto.CodigoDomicilio ?? " ";
            e.DiaVencimento = dto.DiaVencimento;
            e.CodigoRegiao = dto.CodigoRegiao;
            e.CodigoBairro = dto.CodigoBairro;
            e.CodigoRua = dto.CodigoRua;
            e.NumeroEndereco = dto.NumeroEndereco;
            e.ComplementoEndereco = dto.ComplementoEndereco;
            e.Cep = dto.Cep;
            e.CoordenadasLat = dto.CoordenadasLat;
            e.CoordenadasLong = dto.CoordenadasLong;
            e.CodigoAtendimento = dto.CodigoAtendimento;
            // New requests start in the Inicio status, timestamped with the server's local time.
            e.Status = Dominio.Infra.EnumStatusAtendWeb.Inicio;
            e.DataHora = DateTime.Now;
            e.UsuarioAnalise = " ";
            // Copied as given; Inserir has already turned a null or empty value into "N".
            e.PossuiComprovacaoCarga = dto.PossuiComprovacaoCarga;
            // Unlike the ?? fallbacks above, these also replace an empty string; for example Sexo
            // "" becomes " ".
            e.EstadoCivil = !string.IsNullOrEmpty(dto.EstadoCivil) ? dto.EstadoCivil : " ";
            e.Nacionalidade = !string.IsNullOrEmpty(dto.Nacionalidade) ? dto.Nacionalidade : " ";
            e.Sexo = !string.IsNullOrEmpty(dto.Sexo) ? dto.Sexo : " ";
            return e;
        }

    }

}
