/*
 * Drives the signature windows with real signed files made by a fresh AssinaturaTests helper each
 * test. Clicar puts a path into a form's private selection buffer and calls its private click
 * handler inside Janelas.Durante. Durante answers each window with the given function, OK by
 * default, and hands back the windows opened and the messages shown. Verificar also records, while
 * the verifier is open, whether it kept its preview tab and which image it shows.
 */
using NUnit.Framework;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AssinadorDigital.Tests
{
    /// <summary>
    /// The signature windows as a user drives them: a file chosen, the button clicked, the windows
    /// that open answered.
    /// </summary>
    [TestFixture]
    public class FormulariosTests
    {
        private AssinaturaTests arquivos;

        [SetUp]
        public void CriarPasta()
        {
            arquivos = new AssinaturaTests();
            // NUnit runs only this fixture's SetUp, so the helper's folder is created by hand.
            arquivos.CriarPasta();
        }

        /// <summary>
        /// The path is appended to the selection buffer, so each test needs a new form; "" leaves
        /// the buffer empty.
        /// </summary>
        private static Janelas Clicar(AssinaturaForm form, string caminho, Func<Form, DialogResult> resposta)
        {
            ((StringBuilder)Janelas.Campo(form, "sbArquivoSelecionado")).Append(caminho);
            // The field and the handler are reached by their names as strings, so renaming either
            // in AssinaturaForm breaks these tests only at run time.
            return Janelas.Durante(() => Janelas.Chamar(form, "btnAssinarOuDesassinar_Click", form, EventArgs.Empty), resposta);
        }

        private static Janelas Clicar(AssinaturaForm form, string caminho)
        {
            return Clicar(form, caminho, janela => DialogResult.OK);
        }

        /// <summary>
        /// Set only when a verifier window opens. NUnit keeps one fixture instance for all its
        /// tests, so a test that reads these fields must open a verifier.
        /// </summary>
        private bool comVisualizacao;
        private System.Drawing.Image imagem;

        /// <summary>Clicks, keeping what the verifier window had while it was shown.</summary>
        private Janelas Verificar(AssinaturaForm form, string caminho)
        {
            return Clicar(form, caminho, janela =>
            {
                // Any other window just gets OK.
                var verificador = janela as AssinaturaVerificadorForm;
                if (verificador != null)
                {
                    // Read while the window is shown; the page keeps its PictureBox even after
                    // leaving the tab control.
                    comVisualizacao = verificador.tbcVerificadorAssinatura.TabPages.Contains(verificador.tpgVisualizacao);
                    imagem = ((PictureBox)verificador.tpgVisualizacao.Controls[0]).Image;
                }
                return DialogResult.OK;
            });
        }

        [Test]
        public void VerificarDocumentoMostraOSignatarioEAImagem()
        {
            Janelas janelas = Verificar(new AssinaturaDocumentoVerificarForm(), arquivos.DocumentoAssinado("foto.png", AssinaturaTests.Imagem));

            var verificador = janelas.Abertas.OfType<AssinaturaVerificadorForm>().Single();
            Assert.AreEqual("foto.png", verificador.ArquivoNome);
            Assert.IsTrue(comVisualizacao);
            Assert.IsNotNull(imagem);
        }

        [Test]
        public void VerificarDocumentoQueNaoEImagemNaoTemVisualizacao()
        {
            // PDF text is no image: the verifier still opens, once, but without its preview tab.
            Janelas janelas = Verificar(new AssinaturaDocumentoVerificarForm(), arquivos.DocumentoAssinado("contrato.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 contrato")));

            Assert.AreEqual(1, janelas.Abertas.OfType<AssinaturaVerificadorForm>().Count());
            Assert.IsFalse(comVisualizacao);
        }

        [Test]
        public void VerificarDocumentoDeVariosPontosMostraAUltimaExtensao()
        {
            // The extension comes from the last dot of the original name: relatorio.final.md gives
            // "md", not "final.md" nor "p7s".
            Janelas janelas = Clicar(new AssinaturaDocumentoVerificarForm(), arquivos.DocumentoAssinado("relatorio.final.md", Encoding.ASCII.GetBytes("# relatorio")));

            Assert.AreEqual("md", janelas.Abertas.OfType<AssinaturaVerificadorForm>().Single().ArquivoExtensao);
        }

        [Test]
        public void VerificarDocumentoAlteradoAcusaAssinaturaInvalida()
        {
            string caminho = arquivos.DocumentoAssinado("contrato.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 contrato"));
            // Every byte equal to 'c', in the content and in the signature structure alike,
            // becomes 'k'.
            File.WriteAllBytes(caminho, File.ReadAllBytes(caminho).Select(b => b == (byte)'c' ? (byte)'k' : b).ToArray());

            Janelas janelas = Clicar(new AssinaturaDocumentoVerificarForm(), caminho);

            // Messages are compared as caption, colon, then text, going by the expected strings.
            CollectionAssert.AreEqual(new[] { "Verificação da Assinatura: Atenção: o arquivo possui assinatura inválida." }, janelas.Mensagens);
        }

        [Test]
        public void VerificarSemArquivoPedeParaSelecionar()
        {
            // An empty path asks for a file instead of opening anything.
            Janelas janelas = Clicar(new AssinaturaCertidaoVerificarForm(), "");

            CollectionAssert.AreEqual(new[] { "Verificar Assinatura: Selecione a certidão que deseja verificar a assinatura!" }, janelas.Mensagens);
        }

        [Test]
        public void VerificarCertidaoMostraOSignatario()
        {
            Janelas janelas = Verificar(new AssinaturaCertidaoVerificarForm(), arquivos.CertidaoAssinada());

            var verificador = janelas.Abertas.OfType<AssinaturaVerificadorForm>().Single();
            Assert.AreEqual("certidao.xml", verificador.ArquivoNome);
            // The certidão's XML text is no image, so the verifier has no preview.
            Assert.IsFalse(comVisualizacao);
        }

        [Test]
        public void RemoverDocumentoValidoPedeOndeSalvar()
        {
            // Cancel answers the save dialog, and the remover reports the cancellation.
            Janelas janelas = Clicar(new AssinaturaDocumentoRemoverForm(), arquivos.DocumentoAssinado("foto.png", AssinaturaTests.Imagem), janela => DialogResult.Cancel);

            CollectionAssert.AreEqual(new[] { "Remoção da Assinatura: Atenção: você cancelou a remoção da assinatura do documento." }, janelas.Mensagens);
        }

        [Test]
        public void RemoverDocumentoDeNomeCurtoMostraOErro()
        {
            // The same signed bytes under a two-character name with no .p7s ending; the resulting
            // error must reach the user as a message.
            string caminho = arquivos.Arquivo("ab", File.ReadAllBytes(arquivos.DocumentoAssinado("foto.png", AssinaturaTests.Imagem)));

            Janelas janelas = Clicar(new AssinaturaDocumentoRemoverForm(), caminho);

            StringAssert.StartsWith("Remoção da Assinatura: Remoção da assinatura digital cancelada.\n", janelas.Mensagens.Single());
        }

        [Test]
        public void PastaQueNaoSePodeListarMostraOErro()
        {
            var form = new AssinaturaDocumentoVerificarForm();
            // The Tag names a folder that was never created, so listing it fails and the error
            // text is shown.
            var pasta = new TreeNode("sumiu") { Tag = Path.Combine(Stubs.Temporario, "sumiu") };

            Janelas janelas = Janelas.Durante(() => Janelas.Chamar(form, "treDiretorio_AfterSelect", form, new TreeViewEventArgs(pasta)));

            StringAssert.StartsWith("DirectoryLister: ", janelas.Mensagens.Single());
        }

        [Test]
        public void CertidaoForaDoEsquemaNaoEAssinada()
        {
            // With the schema check on and the type set to Óbito, a birth certificate must fail
            // validation. Exactly one window opens, and its message names the rejected element.
            var form = new AssinaturaCertidaoAdicionarForm();
            ((CheckBox)Janelas.Campo(form, "chkXsdTipoFato")).Checked = true;
            ((ComboBox)Janelas.Campo(form, "cboXmlTipoFato")).SelectedItem = "Óbito";

            Janelas janelas = Clicar(form, arquivos.Arquivo("certidao.xml", Encoding.UTF8.GetBytes(AssinaturaTests.Certidao)));

            Assert.AreEqual(1, janelas.Abertas.Count);
            StringAssert.StartsWith(": Ocorreu um erro critico durante a validação XML.\n", janelas.Mensagens.Single());
            StringAssert.Contains("certidaoNascimento", janelas.Mensagens.Single());
        }

        [Test]
        public void CertidaoDentroDoEsquemaSegueParaAAssinatura()
        {
            // With the schema check on and the type left as it is, the certidão passes, so the
            // certificate picker opens first; answering Cancel ends with the no-certificate
            // message.
            var form = new AssinaturaCertidaoAdicionarForm();
            ((CheckBox)Janelas.Campo(form, "chkXsdTipoFato")).Checked = true;

            Janelas janelas = Clicar(form, arquivos.Arquivo("certidao.xml", Encoding.UTF8.GetBytes(AssinaturaTests.Certidao)), janela => DialogResult.Cancel);

            Assert.AreEqual("Selecionar Certificados", janelas.Abertas[0].Text);
            StringAssert.Contains("Nenhum certificado selecionado", janelas.Mensagens.Single());
        }
    }
}
