using Dominio.Usuarios;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepUsuario : RepositorioBase<Usuario>, IRepUsuario
    {
        public RepUsuario(Contexto contexto) : base(contexto)
        {
        }

        public void AlterarEmail(Usuario usuario, string novoEmail)
        {
            throw new NotImplementedException();
        }

        public void AtivarVerificacaoEmail(Usuario usuario)
        {
            throw new NotImplementedException();
        }

        public void AtualizarAceitePoliticaPrivacidade(Usuario usuario, string aceitePoliticaPrivacidade)
        {
            throw new NotImplementedException();
        }

        public string GerarTokenEmail(Usuario usuario, EnumValidacaoToken tipo)
        {
            throw new NotImplementedException();
        }

        public string RecuperarTokenRedefinirSenha(string email)
        {
            throw new NotImplementedException();
        }

        public List<UcsAdicionaisUsuarioDTO> RecuperarUCsAntigaConsumidor(string inscricao)
        {
            throw new NotImplementedException();
        }

        public void RedefinirSenha(Usuario usuario, string novaSenha)
        {
            throw new NotImplementedException();
        }

        public void RemoveVerificacaoEmail(Usuario usuario)
        {
            throw new NotImplementedException();
        }
    }
}
