/*
 * End-to-end checks of the XML (AssinaturaXML) and CMS (AssinaturaCMS) signature classes on real
 * files. Each test writes a certidão or an image into its own folder and signs it inside
 * Janelas.Durante so the picker gets answered. It then verifies, tampers with, strips or inspects
 * the result. The helpers are public because FormulariosTests builds its own instance and calls
 * them after CriarPasta.
 */
using AssinadorDigital.Domain;
using NUnit.Framework;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace AssinadorDigital.Tests
{
    [TestFixture]
    public class AssinaturaTests
    {
        /// <summary>
        /// Exact text the removal test expects back; it must contain the name the tampering test
        /// replaces.
        /// </summary>
        public const string Certidao = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<certidaoNascimento><nome>Joao</nome></certidaoNascimento>";
        public static readonly byte[] Imagem = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8DwHwAFBQIAX8jx0gAAAABJRU5ErkJggg==");

        private string pasta;

        [SetUp]
        public void CriarPasta()
        {
            // A GUID folder per test keeps fixed names such as certidao.xml apart between tests.
            pasta = Path.Combine(Stubs.Temporario, Guid.NewGuid().ToString());
            Directory.CreateDirectory(pasta);
        }

        public string Arquivo(string nome, byte[] conteudo)
        {
            string caminho = Path.Combine(pasta, nome);
            File.WriteAllBytes(caminho, conteudo);
            return caminho;
        }

        /// <summary>Signs the file through T, choosing the test certificate in the picker.</summary>
        public static byte[] Assinar<T>(T assinatura, string caminho) where T : Assinatura
        {
            byte[] assinado = null;
            Janelas.Durante(() => assinado = assinatura.SignFile(caminho));
            return assinado;
        }

        /// <summary>
        /// The returned bytes are dropped: the saved file is the DocumentoAssinado that SignFile
        /// leaves on the instance, so the save must follow the signing.
        /// </summary>
        public string CertidaoAssinada()
        {
            var assinatura = new AssinaturaXML();
            Assinar(assinatura, Arquivo("certidao.xml", Encoding.UTF8.GetBytes(Certidao)));
            string caminho = Path.Combine(pasta, "certidao.xml.dsig");
            assinatura.DocumentoAssinado.Save(caminho);
            return caminho;
        }

        public string DocumentoAssinado(string nome, byte[] conteudo)
        {
            // The inner call writes the original first; "foto.png" then signs to foto.png.p7s
            // beside it, holding SignFile's bytes.
            return Arquivo(nome + ".p7s", Assinar(new AssinaturaCMS(), Arquivo(nome, conteudo)));
        }

        [Test]
        public void CertidaoAssinadaVerificaEAlteradaNao()
        {
            var assinatura = new AssinaturaXML();
            byte[] assinado = Assinar(assinatura, Arquivo("certidao.xml", Encoding.UTF8.GetBytes(Certidao)));

            Assert.IsTrue(assinatura.VerifySign(assinado));
            // Replaces one name in the signed XML text, which must then fail verification.
            Assert.IsFalse(assinatura.VerifySign(Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(assinado).Replace("Joao", "Jose"))));
        }

        [Test]
        public void CertidaoAssinadaEmLoteVerifica()
        {
            var assinatura = new AssinaturaXML();
            string caminho = Arquivo("certidao.xml", Encoding.UTF8.GetBytes(Certidao));
            byte[] assinado = null;
            Janelas.Durante(() => assinado = assinatura.SignFile2(caminho));

            Assert.IsTrue(assinatura.VerifySign(assinado));
        }

        [Test]
        public void CancelarOSeletorCancelaAAssinaturaDaCertidao()
        {
            string caminho = Arquivo("certidao.xml", Encoding.UTF8.GetBytes(Certidao));
            Exception erro = null;
            // Every window is answered Cancel, and Assert.Catch keeps the exception SignFile
            // throws so its message can be checked.
            Janelas.Durante(() => erro = Assert.Catch(() => new AssinaturaXML().SignFile(caminho)), form => DialogResult.Cancel);

            StringAssert.StartsWith("Nenhum certificado selecionado", erro.Message);
        }

        [Test]
        public void RemoverAssinaturaDevolveACertidao()
        {
            byte[] original = new AssinaturaXML().RemoveSignFile(CertidaoAssinada());

            // Exact equality: the removal must keep the declaration and the line feed and add no
            // byte-order mark, which GetString would keep as U+FEFF.
            Assert.AreEqual(Certidao, Encoding.UTF8.GetString(original));
        }

        [Test]
        public void CertidaoAssinadaNomeiaOSignatario()
        {
            // Single demands exactly one signer. The expected CPF is the digits after the colon of
            // the expected common name.
            Certificado signatario = new AssinaturaXML().getArquivoAssinado(CertidaoAssinada()).ListaCertificado.Single();

            Assert.AreEqual("FULANO DE TAL TESTE:12345678909", signatario.CommonName);
            Assert.AreEqual("fulano.teste@mail.example", signatario.Email);
            Assert.AreEqual("12345678909", signatario.CPF);
        }

        [Test]
        public void DocumentoAssinadoVerificaEAlteradoNao()
        {
            var assinatura = new AssinaturaCMS();
            byte[] assinado = Assinar(assinatura, Arquivo("foto.png", Imagem));

            Assert.IsTrue(assinatura.VerifySign(assinado));
            // First offset where the whole image appears inside the signed bytes; First throws if
            // the content is not embedded. Inverting every bit of the byte 20 into it must break
            // verification.
            int conteudo = Enumerable.Range(0, assinado.Length).First(i => assinado.Skip(i).Take(Imagem.Length).SequenceEqual(Imagem));
            assinado[conteudo + 20] ^= 0xFF;
            Assert.IsFalse(assinatura.VerifySign(assinado));
        }

        [Test]
        public void DocumentoAssinadoGuardaAHoraEmUtcEMostraALocal()
        {
            string caminho = DocumentoAssinado("foto.png", Imagem);

            var cms = new SignedCms();
            cms.Decode(File.ReadAllBytes(caminho));
            // Takes the first value of each signed attribute and keeps the one signing time, which
            // must match UtcNow.
            var hora = cms.SignerInfos[0].SignedAttributes.Cast<CryptographicAttributeObject>().Select(a => a.Values[0]).OfType<Pkcs9SigningTime>().Single();
            Assert.Less(Math.Abs((DateTime.UtcNow - hora.SigningTime).TotalMinutes), 1);
            // DataAssinatura is parsed back and compared with local Now, so at UTC-3 a stored
            // 15:00 must show as 12:00.
            DateTime mostrada = DateTime.Parse(new AssinaturaCMS().getArquivoAssinado(caminho).ListaCertificado.Single().DataAssinatura);
            Assert.Less(Math.Abs((DateTime.Now - mostrada).TotalMinutes), 1);
        }

        [Test]
        public void CertificadoRenovadoAssinaSoComOEscolhido()
        {
            string pem = Path.Combine(pasta, "anterior.pem");
            // Makes a self-signed 30-day certificate with the same common name as the test
            // certificate, so the picker lists two alike. Only the PEM certificate, without its
            // key, goes into the current user's My store.
            Stubs.Executar("/usr/bin/openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-keyout", Path.Combine(pasta, "anterior.key"), "-out", pem, "-days", "30",
                "-subj", "/C=BR/O=ICP-Brasil/OU=Secretaria da Receita Federal do Brasil - RFB/OU=RFB e-CPF A1/CN=FULANO DE TAL TESTE:12345678909",
                "-addext", "keyUsage=critical,digitalSignature").WaitForExit();
            var anterior = new X509Certificate2(pem);
            var store = new X509Store("My", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(anterior);
            try
            {
                X509Certificate2 escolhido = null;
                byte[] assinado = null;
                Janelas.Durante(() => assinado = new AssinaturaCMS().SignFile(Arquivo("foto.png", Imagem)), seletor =>
                {
                    ListView lista = seletor.Controls.OfType<ListView>().Single();
                    foreach (ListViewItem item in lista.Items)
                        item.Selected = ((X509Certificate2)item.Tag).Thumbprint != anterior.Thumbprint;
                    escolhido = (X509Certificate2)lista.SelectedItems[0].Tag;
                    return DialogResult.OK;
                });

                var cms = new SignedCms();
                cms.Decode(assinado);
                // The signer must be exactly the chosen certificate, not the other one of the same
                // name.
                Assert.AreEqual(escolhido.Thumbprint, cms.SignerInfos.Cast<SignerInfo>().Single().Certificate.Thumbprint);
            }
            finally
            {
                // Runs even on failure, so the added certificate does not remain in the user's
                // store.
                store.Remove(anterior);
                store.Close();
            }
        }

        [Test]
        public void RemoverAssinaturaDevolveODocumento()
        {
            Assert.AreEqual(Imagem, new AssinaturaCMS().RemoveSignFile(DocumentoAssinado("foto.png", Imagem)));
        }

        [Test]
        public void DocumentoAssinadoGuardaOMd5EOSignatario()
        {
            ArquivoAssinado arquivo = new AssinaturaCMS().getArquivoAssinado(DocumentoAssinado("foto.png", Imagem));
            Certificado signatario = arquivo.ListaCertificado.Single();

            using (MD5 md5 = MD5.Create())
                Assert.AreEqual(BitConverter.ToString(md5.ComputeHash(Imagem)).Replace("-", "").ToLower(), arquivo.Md5ArquivoOriginal);
            Assert.AreEqual("12345678909", signatario.CPF);
            Assert.IsNotEmpty(signatario.DataAssinatura);
        }
    }
}
