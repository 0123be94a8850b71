/*
 * Implements the base operations with CMS/PKCS#7 (SignedCms), embedding the original content in
 * the signed output. SignFile asks for a certificate, reads the file and signs its bytes. When
 * those bytes already decode and verify as signed CMS, it decodes them first, so the new signer is
 * added next to the existing ones. VerifySign returns true only when decoding and checking both
 * succeed. getArquivoAssinado lists every signer with signing time, email and a CPF cut from the
 * certificate bytes, plus the MD5 of the embedded content. RemoveSignFile returns that embedded
 * content.
 */
using AssinadorDigital.Exceptions;
using System;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security.Cryptography;
using AssinadorDigital.Util;
using System.Text;

namespace AssinadorDigital.Domain
{
    public class AssinaturaCMS : Assinatura
    {
        #region "Assinar Arquivo"

        public override byte[] SignFile(string filePath)
        {
            // This call sits outside the try, so a cancelled selection surfaces as the unwrapped
            // AssinaturaException rather than the generic message below.
            SelecionarCertificado();

            try
            {
                byte[] xmlEntrada = System.IO.File.ReadAllBytes(filePath);

                pegarCertificadoSelecionado();

                ContentInfo contentInfo = new ContentInfo(xmlEntrada);
                // detached is false, so the content travels inside the encoded output and can be
                // recovered later.
                SignedCms signedCms = new SignedCms(contentInfo, false);

                // Decode replaces the content and signers with those already in the file, so
                // re-signing an already-signed file co-signs it instead of wrapping it again.
                if (VerifySign(xmlEntrada))
                {
                    signedCms.Decode(xmlEntrada);
                }

                foreach (X509Certificate2 oCertificate in CertificadoSelecionado)
                {
                    CmsSigner signer = new CmsSigner(oCertificate);
                    // WholeChain embeds the certificate chain along with the signer certificate.
                    signer.IncludeOption = X509IncludeOption.WholeChain;
                    // This signing-time attribute is what getArquivoAssinado reads back into
                    // DataAssinatura.
                    signer.SignedAttributes.Add(new Pkcs9SigningTime(DateTime.Now));
                    // silent is false, so the platform may prompt the user, for example for a
                    // token PIN, during signing.
                    signedCms.ComputeSignature(signer, false);                    

                }                 
                    
                return signedCms.Encode();

            }
            catch (Exception e)
            {

                throw new Exception("Erro ao assinar arquivo. A mensagem retornada foi: " + e.Message);
            }


        }
        #endregion

        #region "Verificar Assinatura"
        public override bool VerifySign(byte[] data)
        {
            try
            {
                var signedCms = new SignedCms();
                signedCms.Decode(data);
                // Passing false checks the certificates as well as the signatures, so an invalid
                // signer certificate also yields false.
                signedCms.CheckSignature(false);
            }
            catch
            {
                return false;
            }

            return true;

        }
        #endregion

        #region "Pega Informações do Arquivo Assinado"
        public override ArquivoAssinado getArquivoAssinado(string filePath)
        {

            byte[] data = System.IO.File.ReadAllBytes(filePath);

            SignedCms signedCms = new SignedCms();
            signedCms.Decode(data);

            X509Certificate2 x509;

            ArquivoAssinado arquivoAssinado = new ArquivoAssinado();

            // Hashes the embedded original content. The dashed hex from BitConverter, such as
            // "A1-B2-...", becomes lowercase "a1b2...".
            MemoryStream memoryStream = new MemoryStream(signedCms.ContentInfo.Content);
            using (MD5 md5 = MD5.Create())
            {
                arquivoAssinado.Md5ArquivoOriginal = BitConverter.ToString(md5.ComputeHash(memoryStream)).Replace("-", "").ToLower();
            }

            foreach (SignerInfo signerInfo in signedCms.SignerInfos)
            {
                x509 = new X509Certificate2(signerInfo.Certificate.RawData);

                arquivoAssinado.certificado = new Certificado(signerInfo.Certificate.Subject);
                foreach (var cryptographicAttribute in signerInfo.SignedAttributes)
                {
                    // The loop stops at the signing-time attribute. Each attribute seen before it
                    // sets the date to empty, and with no signed attributes at all DataAssinatura
                    // stays null.
                    if (cryptographicAttribute.Values[0].GetType() == typeof(Pkcs9SigningTime))
                    {
                        Pkcs9SigningTime signingTime = (Pkcs9SigningTime)cryptographicAttribute.Values[0];
                        arquivoAssinado.certificado.DataAssinatura = signingTime.SigningTime.ToLocalTime().ToString();
                        break;
                    }
                    arquivoAssinado.certificado.DataAssinatura = "";

                }

                arquivoAssinado.certificado.Email = x509.GetNameInfo(X509NameType.EmailName, false);
                // Decodes the certificate bytes as UTF-8, finds the marker built by
                // Utilidade.PackH, and takes 11 characters starting 16 characters after the
                // marker's start.
                arquivoAssinado.certificado.CPF = System.Text.Encoding.UTF8.GetString(x509.RawData)
                                                   .Substring(System.Text.Encoding.UTF8.GetString(x509.RawData).IndexOf(System.Text.Encoding.UTF8.GetString(Utilidade.PackH("4C010301"))) + 16, 11);

                arquivoAssinado.certificado.X509 = x509;

                arquivoAssinado.adicionarCertificado(arquivoAssinado.certificado);

            }

            return arquivoAssinado;

        }
        #endregion

        #region "Recupera arquivo original assinado"
        public override byte[] RemoveSignFile(string filePath)
        {
            try
            {
                byte[] data = System.IO.File.ReadAllBytes(filePath);

                ContentInfo contentInfo = new ContentInfo(data);
                SignedCms signedCms = new SignedCms(contentInfo);

                signedCms.Decode(data);

                // Removes only the first signer; the content returned next is the same whatever
                // signers remain.
                signedCms.RemoveSignature(0);

                return signedCms.ContentInfo.Content;
            }
            catch (Exception)
            {

                // A bare throw rethrows the original exception with its stack trace intact.
                throw;
            }
        }
        #endregion


    }
}
