/*
 * Changes user account fields: e-mail, verification flag, privacy consent, password and the two
 * e-mail tokens. Activation, consent and removing verification call SaveChanges themselves; the
 * other methods only set properties and leave saving to the caller.
 */
using Dominio.Usuarios;
using Seldavio.NetCore.Infra.Base;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepUsuario : RepositorioBase<Usuario>, IRepUsuario
    {
        public RepUsuario(Contexto contexto) : base(contexto)
        {
        }

        /// <summary>
        /// Keeps TokenVerificacaoEmail: log-in checks it.
        /// </summary>
        public void AlterarEmail(Usuario usuario, string novoEmail)
        {
            usuario.Email = novoEmail;
        }

        public void AtivarVerificacaoEmail(Usuario usuario)
        {
            usuario.EmailVerificado = "S";
            usuario.Ativo = EnumSimNao.Sim;
            Contexto.SaveChanges();
        }

        public void AtualizarAceitePoliticaPrivacidade(Usuario usuario, string aceitePoliticaPrivacidade)
        {
            usuario.AceitePoliticaPrivacidade = aceitePoliticaPrivacidade;
            Contexto.SaveChanges();
        }

        public string GerarTokenEmail(Usuario usuario, EnumValidacaoToken tipo)
        {
            var token = TokenService.GerarToken(usuario, tipo);

            // RedefinirSenha stores the token in TokenRedefinicaoSenha; any other type goes to
            // TokenVerificacaoEmail. Nothing is saved here, so the caller must save before the
            // token can be read back.
            if (tipo == EnumValidacaoToken.RedefinirSenha)
            {
                usuario.TokenRedefinicaoSenha = token;
            }
            else
            {
                usuario.TokenVerificacaoEmail = token;
            }

            return token;
        }

        /// <summary>
        /// The account GerarTokenEmail picks for the same e-mail or CPF/CNPJ.
        /// </summary>
        public string RecuperarTokenRedefinirSenha(string email)
        {
            // The same value is compared with both Email and Inscricao; among several matches,
            // Ativo descending then newest DataCadastro picks one. Null when nothing matches or
            // the token was cleared.
            return Recuperar().Where(x => x.Email == email || x.Inscricao == email)
                .OrderByDescending(x => x.Ativo).ThenByDescending(x => x.DataCadastro)
                .Select(x => x.TokenRedefinicaoSenha).FirstOrDefault();
        }

        public List<UcsAdicionaisUsuarioDTO> RecuperarUCsAntigaConsumidor(string inscricao)
        {
            return Contexto.Set<UcAntigaConsumidor>().Where(x => x.Inscricao == inscricao)
                .Select(x => new UcsAdicionaisUsuarioDTO { CodigoUc = x.CodigoUc }).ToList();
        }

        public void RedefinirSenha(Usuario usuario, string novaSenha)
        {
            usuario.Senha = novaSenha;
            // Once saved, RecuperarTokenRedefinirSenha returns null for this account.
            usuario.TokenRedefinicaoSenha = null;
        }

        public void RemoveVerificacaoEmail(Usuario usuario)
        {
            // Saves at once, unlike AlterarEmail and RedefinirSenha.
            usuario.EmailVerificado = "N";
            usuario.TokenVerificacaoEmail = null;
            Contexto.SaveChanges();
        }
    }
}
