/*
 * Base class for the CMS and XML signers. It declares the sign, verify, strip-signature and
 * inspect operations, and it supplies certificate selection from the current user's personal
 * store. SelecionarCertificado shows a picker and stores the choice in CertificadoDigital.
 * pegarCertificadoSelecionado must run after it, because it uses that certificate's subject and
 * thumbprint to fill CertificadoSelecionado, which the subclasses iterate over to sign. The two
 * members share state only through these protected properties.
 */
using AssinadorDigital.Exceptions;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;

namespace AssinadorDigital.Domain
{
    public abstract class Assinatura
    {

        private X509Certificate2 _certificadoDigital;
        private string _mensagem;
        private X509Certificate2Collection _certificadoSelecionado;

        public abstract byte[] SignFile(string filePath);

        public abstract bool VerifySign(byte[] data);

        public abstract byte[] RemoveSignFile(string filePath);

        public abstract ArquivoAssinado getArquivoAssinado(string filePath);

        /// <summary>
        /// Set by SelecionarCertificado and read by pegarCertificadoSelecionado for its subject and
        /// thumbprint.
        /// </summary>
        protected X509Certificate2 CertificadoDigital
        {
            get { return _certificadoDigital; }
            set { _certificadoDigital = value; }
        }

        protected string Mensagem
        {
            get { return _mensagem; }
            set { _mensagem = value; }
        }

        protected void SelecionarCertificado()
        {
            // "MY" is the personal certificate store. OpenExistingOnly makes Open fail rather than
            // create the store when it is missing.
            X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection storeCol = store.Certificates;
            X509Certificate2Collection storeCol1 = storeCol.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
            // The picker is built from this collection, so only certificates whose key usage
            // includes digital signature are offered.
            X509Certificate2Collection storeCol2 = storeCol.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, false);
            // SingleSelection lets the user pick at most one certificate, so sel has zero or one
            // element.
            X509Certificate2Collection sel = X509Certificate2UI.SelectFromCollection(storeCol2, "Certificado(s) Digital(is) disponível(is)",
                                                                "Selecione o certificado digital para uso no aplicativo",
                                                                X509SelectionFlag.SingleSelection);

            // The collection is empty when the dialog is cancelled. AssinaturaException also
            // writes the message to the error log through BaseException.
            if (sel.Count == 0) { throw new AssinaturaException("Nenhum certificado digital foi selecionado ou o certificado selecionado está com problemas."); }
            CertificadoDigital = sel[0];
        }

        protected X509Certificate2Collection CertificadoSelecionado
        {
            get { return _certificadoSelecionado; }
            set { _certificadoSelecionado = value; }
        }

        protected void pegarCertificadoSelecionado()
        {
            string certificadoSubject = string.Empty;

            // With no certificate chosen, the subject search below runs with an empty string.
            if (CertificadoDigital != null)
                certificadoSubject = CertificadoDigital.Subject;

            X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection storeCol = store.Certificates;

            // The search is by subject only; the thumbprint filter that follows narrows it to the
            // chosen certificate.
            CertificadoSelecionado = storeCol.Find(X509FindType.FindBySubjectDistinguishedName, certificadoSubject, false);
            // Only the chosen one: a renewed certificate shares its subject with the one it replaced.
            if (CertificadoDigital != null)
                CertificadoSelecionado = CertificadoSelecionado.Find(X509FindType.FindByThumbprint, CertificadoDigital.Thumbprint, false);

        }
    }
}
