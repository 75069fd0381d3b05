/*
 * Declares the user application contract over a Guid-keyed UsuarioView listing. It covers
 * registration and several sign-in paths, password reset and e-mail tokens, and privacy-policy
 * acceptance. It also covers connection logging and lookups of services and consumer units linked
 * to a user or an inscricao string.
 */
using Dominio.Infra;
using Dominio.ModuloGeral;
using Dominio.Usuarios;
using Dominio.Usuarios.View;
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.Usuarios
{
    public interface IAplicUsuario : IAplicListaGuidBase<UsuarioView>
    {
        /// <summary>
        /// Registration returns the same RetAutenticarDTO type as Autenticar and AutenticarSocial.
        /// </summary>
        RetAutenticarDTO Inserir(InserirUsuarioDTO dto);
        Usuario Recuperar(Guid id);
        RetAutenticarDTO Autenticar(AutenticarDTO dto);
        RetAutenticarDTO AutenticarSocial(AutenticarSocialDTO dto);
        /// <summary>
        /// Unlike the other sign-in methods, returns nothing.
        /// </summary>
        void AutenticarChatBot(AutenticarChatBotDTO dto);
        void Remover(Guid id);
        RetServicosSolicitadosDTO RecuperarServicosSolicitados(RecuperarServicosSolicitadosDTO dto);
        string RecuperarUrlEntendaSuaConta();
        string RecuperarUrlPoliticasPrivacidade();
        void RedefinirSenha(RedefinirSenhaDTO dto);
        void ValidarTokenEmail(TokenETipoDTO dto);
        void RemoveTokenEmail(TokenETipoDTO dto);
        /// <summary>
        /// Produces the TokenETipoDTO type that ValidarTokenEmail and RemoveTokenEmail take as
        /// input.
        /// </summary>
        TokenETipoDTO GerarTokenEmail(EmailDTO dto);
        bool LiberarAutenticacao(string token);
        string RecuperarAceitePoliticaPrivacidade(string emailInscricao);
        void AtualizarAceitePoliticaPrivacidade(AtualizarAceitePoliticaPrivacidadeDTO dto);
        List<UcsAdicionaisUsuarioDTO> RecuperarUCsAdcionaisConsumidor(string inscricao);
        /// <summary>
        /// The user code parameter is nullable, unlike the Guid ids used elsewhere here.
        /// </summary>
        void SalvarLogConexao(Guid? codigoAvUsuario, TipoLogsConexao tipo, bool segundaViaRapida, long codigoUc);
        void AlterarEmail(AlterarEmailDTO dto);
        RetServicosSolicitadosDTO RecuperarAtendimentosFilho(int atendimentoPai);
        List<long> RecuperarListaDeUcs(Usuario usuario);
        bool ExisteConsumidorPorInscricao(string inscricao);
        List<Usuario> OutrosCadastros(Usuario usuario);
        string ValidarCodigoRedefinicaoSenha(ValidarCodigoRedefinicaoSenhaDTO dto);
    }
}
