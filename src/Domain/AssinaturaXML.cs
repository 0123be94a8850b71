/*
 * Implements the base operations for XML files with enveloped XML-DSig. The reference Uri ""
 * covers the whole document, the Signature element is appended to the root, and the enveloped
 * transform leaves that element out of its own digest. SignFile picks a certificate from the
 * personal store itself and keeps the signed document in DocumentoAssinado. SignFile2 instead uses
 * the base class selection and signs with each matching certificate, but appends only the last
 * signature. VerifySign checks the first Signature against the first certificate carried in its
 * KeyInfo, and getArquivoAssinado reads the signer from that KeyInfo. Every load sets XmlResolver
 * to null, so no external resources are fetched while parsing.
 */
using System;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using AssinadorDigital.Util;

namespace AssinadorDigital.Domain
{
    public class AssinaturaXML : Assinatura
    {

        private string _referenceURI;
        private XmlDocument _documentoAssinado;

        public string referenceURI
        {
            get { return _referenceURI; }
            set { _referenceURI = value; }
        }

        /// <summary>
        /// Holds the signed document after a successful SignFile; the other methods never set it.
        /// </summary>
        public XmlDocument DocumentoAssinado
        {
            get { return _documentoAssinado; }
            set { _documentoAssinado = value; }
        }

        #region "Assinar Arquivo Principal"
        public override byte[] SignFile(string filePath)
        {
            try
            {
                X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                store.Open(OpenFlags.ReadOnly);

                // Unlike SelecionarCertificado, this picker lists every certificate in the store,
                // with no validity or key-usage filter.
                X509Certificate2Collection fcollection = X509Certificate2UI.SelectFromCollection(store.Certificates, "Selecionar Certificados", "Selecione um certificado", X509SelectionFlag.SingleSelection);

                // If the dialog is cancelled the collection is empty and this index throws. The
                // outer catch then reports it as "Nenhum certificado selecionado: ...".
                X509Certificate2 x509 = fcollection[0];
                store.Close();

                // Signing below uses the private key, so a certificate without one is rejected
                // here.
                if (x509.HasPrivateKey)
                {
                    try
                    {
                        string xmlEntrada = Utilidade.readFileAsUtf8(filePath);
                        XmlDocument docXML = new XmlDocument();
                        docXML.XmlResolver = null;
                        // Whitespace is kept so the signed bytes match what VerifySign, which also
                        // preserves whitespace, reloads.
                        docXML.PreserveWhitespace = true;
                        docXML.LoadXml(xmlEntrada);

                        SignedXml signedXML = new SignedXml(docXML);
                        signedXML.SigningKey = x509.PrivateKey;
                        Reference reference = new Reference();
                        // An empty Uri makes the reference cover the whole document.
                        reference.Uri = "";
                        // Without this transform, appending the Signature element afterwards would
                        // change the digested content and verification would fail.
                        XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                        reference.AddTransform(env);
                        signedXML.AddReference(reference);
                        KeyInfo keyInfo = new KeyInfo();
                        // Embeds the signer certificate in KeyInfo; VerifySign and
                        // getArquivoAssinado both take the certificate from there.
                        keyInfo.AddClause(new KeyInfoX509Data(x509));
                        signedXML.KeyInfo = keyInfo;
                        signedXML.ComputeSignature();
                        //envio fields value into an XML node
                        XmlElement xmlSignature = signedXML.GetXml();
                        //adiciona the xml signature node to the xml doc
                        docXML.DocumentElement.AppendChild(docXML.ImportNode(xmlSignature, true));
                        DocumentoAssinado = docXML;

                        //envio to a file stream
                        return System.Text.Encoding.UTF8.GetBytes(docXML.InnerXml);

                    }
                    catch (Exception e)
                    {

                        // This message passes through the outer catch as well, so callers see a
                        // double prefix such as "Nenhum certificado selecionado: Erro ao assinar:
                        // ...". The same happens to "Token não encontrado".
                        throw new Exception("Erro ao assinar: " + e.Message);
                    }
                }
                else
                {
                    throw new Exception("Token não encontrado");
                }

            }
            catch (Exception e)
            {
                throw new Exception("Nenhum certificado selecionado: " + e.Message);
            }

        }
        #endregion

        #region "Assinar em lote de Arquivo"
        public byte[] SignFile2(string filePath)
        {
            string xmlEntrada = Utilidade.readFileAsUtf8(filePath);

            //SELECIONAR CERTIFICADO DIGITAL
            SelecionarCertificado();

            XmlDocument docXML = new XmlDocument();
            docXML.XmlResolver = null;
            // Here whitespace-only nodes are dropped on load, so the output is reformatted
            // compared with the input.
            docXML.PreserveWhitespace = false;
            XmlElement xmlSignature = null;

            try
            {
                pegarCertificadoSelecionado();
                docXML.LoadXml(xmlEntrada);

                // Each pass signs the same unsigned document, since nothing is appended inside the
                // loop. Only the signature from the last certificate survives in xmlSignature.
                // With no matching certificate it stays null, and the append below throws into the
                // wrapping catch.
                foreach (X509Certificate2 oCertificate in CertificadoSelecionado)
                {
                    //ASSINA O XML
                    SignedXml signedXML = new SignedXml(docXML);
                    signedXML.SigningKey = oCertificate.PrivateKey;
                    Reference reference = new Reference();
                    reference.Uri = "";
                    XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
                    reference.AddTransform(env);
                    signedXML.AddReference(reference);
                    KeyInfo keyInfo = new KeyInfo();
                    keyInfo.AddClause(new KeyInfoX509Data(oCertificate));
                    signedXML.KeyInfo = keyInfo;
                    signedXML.ComputeSignature();
                    //envio fields value into an XML node
                    xmlSignature = signedXML.GetXml();
                }

                //adiciona the xml signature node to the xml doc
                docXML.DocumentElement.AppendChild(docXML.ImportNode(xmlSignature, true));

                //envio to a file stream
                return System.Text.Encoding.UTF8.GetBytes(docXML.OuterXml);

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
                // The bytes are read as UTF-8 text before parsing.
                string decoded = System.Text.UTF8Encoding.UTF8.GetString(data);

                XmlDocument docXML = new XmlDocument();
                docXML.XmlResolver = null;
                docXML.PreserveWhitespace = true;
                docXML.LoadXml(decoded);

                SignedXml signedXml = new SignedXml(docXML);
                // The tag is matched by qualified name, and only the first match is used. With
                // none, nodeList[0] is null, LoadXml throws and the catch returns false.
                XmlNodeList nodeList = docXML.GetElementsByTagName("Signature");
                signedXml.LoadXml((XmlElement)nodeList[0]);

                X509Certificate2 certificado = null;
                // Takes the first X509Data clause that actually carries a certificate.
                foreach (KeyInfoClause clause in signedXml.KeyInfo)
                {
                    KeyInfoX509Data x509Data = clause as KeyInfoX509Data;
                    if (x509Data != null && x509Data.Certificates != null && x509Data.Certificates.Count > 0)
                    {
                        certificado = x509Data.Certificates[0] as X509Certificate2;
                        break;
                    }
                }

                // A signature without an embedded certificate is reported as invalid rather than
                // checked some other way.
                if (certificado == null)
                {
                    return false;
                }

                // Passing false also validates the certificate itself, not just the signature
                // value.
                if (signedXml.CheckSignature(certificado, false))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

        }
        #endregion

        #region "Recupera Arquivo Original Assinado"
        public override byte[] RemoveSignFile(string filePath)
        {
            try
            {
                string xmlEntrada = Utilidade.readFileAsUtf8(filePath);

                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.PreserveWhitespace = true;
                document.LoadXml(xmlEntrada);

                // Uses the root element's name as an XPath, which selects the root itself.
                var selectedNode = document.SelectSingleNode(document.DocumentElement.Name);
                // Looks only for a direct child of the root in the XML-DSig namespace, which is
                // where SignFile places it. If there is none this is null, the next line throws,
                // and the catch turns that into an AssinaturaException.
                var nodeToRemove = selectedNode["Signature", SignedXml.XmlDsigNamespaceUrl];
                nodeToRemove.ParentNode.RemoveChild(nodeToRemove);

                return Encoding.UTF8.GetBytes(document.InnerXml);

            }
            catch (Exception e)
            {

                throw new Exceptions.AssinaturaException(e.Message);
            }

        }
        #endregion

        #region "Pega Informações do Arquivo Assinado"
        /// <summary>
        /// Reads only the first Signature in the document, so at most one signer is listed.
        /// </summary>
        public override ArquivoAssinado getArquivoAssinado(string filePath)
        {
            string xmlEntrada = Utilidade.readFileAsUtf8(filePath);

            ArquivoAssinado arquivoAssinado = new ArquivoAssinado();

            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.PreserveWhitespace = true;
            document.LoadXml(xmlEntrada);

            SignedXml signedXML = new SignedXml(document);
            XmlNodeList nodeList = document.GetElementsByTagName("Signature");
            signedXML.LoadXml((XmlElement)nodeList[0]);


            X509Certificate2 x509;
            // The inner text of the KeyInfo element is taken as the base64 of the certificate,
            // matching the single X509Data certificate that SignFile writes.
            byte[] binariesOfCertificate = Convert.FromBase64String(signedXML.Signature.KeyInfo.GetXml().InnerText);
            x509 = new X509Certificate2(binariesOfCertificate);

            // No content hash or signing time is recorded for XML, so both are left empty.
            arquivoAssinado.Md5ArquivoOriginal = "";

            arquivoAssinado.certificado = new Certificado(x509.Subject);
            arquivoAssinado.certificado.DataAssinatura = "";

            arquivoAssinado.certificado.Email = x509.GetNameInfo(X509NameType.EmailName, false);
            // Same CPF extraction as in AssinaturaCMS: 11 characters starting 16 characters after
            // the PackH marker in the UTF-8-decoded certificate.
            arquivoAssinado.certificado.CPF = System.Text.Encoding.UTF8.GetString(x509.RawData)
                                              .Substring(System.Text.Encoding.UTF8.GetString(x509.RawData).IndexOf(System.Text.Encoding.UTF8.GetString(Utilidade.PackH("4C010301"))) + 16, 11);

            arquivoAssinado.certificado.X509 = x509;

            arquivoAssinado.adicionarCertificado(arquivoAssinado.certificado);

            return arquivoAssinado;
        }
        #endregion
    }
}
