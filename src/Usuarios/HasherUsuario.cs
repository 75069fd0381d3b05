/*
 * Password hasher for Usuario that inherits all its hashing and verification behavior from ASP.NET
 * Core Identity.
 */
using Microsoft.AspNetCore.Identity;
using Dominio.Usuarios;

namespace Aplicacao.Usuarios
{
    public class HasherUsuario : PasswordHasher<Usuario>
    {
    }

}
