/*
 * Holds what is read from a signed file: the hex MD5 of the signed content, and one entry per
 * signer in ListaCertificado, with the most recently read signer also kept in certificado.
 */
using System.Collections.Generic;

namespace AssinadorDigital.Domain
{
    public class ArquivoAssinado
    {
        /// <summary>
        /// Each reader overwrites this for every signer before adding it to the list, so after
        /// reading it holds the last signer.
        /// </summary>
        public Certificado certificado;

        public List<Certificado> ListaCertificado = new List<Certificado>();

        private string _md5ArquivoOriginal;
        public string Md5ArquivoOriginal
        {
            get { return _md5ArquivoOriginal; }
            set { _md5ArquivoOriginal = value; }
        }

        public void adicionarCertificado(Certificado certificado)
        {
            ListaCertificado.Add(certificado);
        }

    }
}
