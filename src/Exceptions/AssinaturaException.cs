/*
 * Signing error; its construction logs the message through BaseException.
 */
namespace AssinadorDigital.Exceptions
{
    class AssinaturaException : BaseException
    {
        private const long serialVersionUID = 1L;
        public AssinaturaException(string mensagem) : base(mensagem)
        {
        }
    }
}
