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
            arquivos.CriarPasta();
        }

        private static Janelas Clicar(AssinaturaForm form, string caminho, Func<Form, DialogResult> resposta)
        {
            ((StringBuilder)Janelas.Campo(form, "sbArquivoSelecionado")).Append(caminho);
            return Janelas.Durante(() => Janelas.Chamar(form, "btnAssinarOuDesassinar_Click", form, EventArgs.Empty), resposta);
        }

        private static Janelas Clicar(AssinaturaForm form, string caminho)
        {
            return Clicar(form, caminho, janela => DialogResult.OK);
        }

        [Test]
        public void VerificarDocumentoMostraOSignatarioEAImagem()
        {
            Janelas janelas = Clicar(new AssinaturaDocumentoVerificarForm(), arquivos.DocumentoAssinado("foto.png", AssinaturaTests.Imagem));

            var verificador = janelas.Abertas.OfType<AssinaturaVerificadorForm>().Single();
            Assert.AreEqual("foto.png", verificador.ArquivoNome);
            Assert.IsTrue(verificador.tbcVerificadorAssinatura.TabPages.Contains(verificador.tpgVisualizacao));
            Assert.IsNotNull(((PictureBox)verificador.tpgVisualizacao.Controls[0]).Image);
        }

        [Test]
        public void VerificarDocumentoQueNaoEImagemNaoTemVisualizacao()
        {
            Janelas janelas = Clicar(new AssinaturaDocumentoVerificarForm(), arquivos.DocumentoAssinado("contrato.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 contrato")));

            var verificador = janelas.Abertas.OfType<AssinaturaVerificadorForm>().Single();
            Assert.IsFalse(verificador.tbcVerificadorAssinatura.TabPages.Contains(verificador.tpgVisualizacao));
        }

        [Test]
        public void VerificarDocumentoAlteradoAcusaAssinaturaInvalida()
        {
            string caminho = arquivos.DocumentoAssinado("contrato.pdf", Encoding.ASCII.GetBytes("%PDF-1.4 contrato"));
            File.WriteAllBytes(caminho, File.ReadAllBytes(caminho).Select(b => b == (byte)'c' ? (byte)'k' : b).ToArray());

            Janelas janelas = Clicar(new AssinaturaDocumentoVerificarForm(), caminho);

            CollectionAssert.AreEqual(new[] { "Verificação da Assinatura: Atenção: o arquivo possui assinatura inválida." }, janelas.Mensagens);
        }

        [Test]
        public void VerificarSemArquivoPedeParaSelecionar()
        {
            Janelas janelas = Clicar(new AssinaturaCertidaoVerificarForm(), "");

            CollectionAssert.AreEqual(new[] { "Verificar Assinatura: Selecione a certidão que deseja verificar a assinatura!" }, janelas.Mensagens);
        }

        [Test]
        public void VerificarCertidaoMostraOSignatario()
        {
            Janelas janelas = Clicar(new AssinaturaCertidaoVerificarForm(), arquivos.CertidaoAssinada());

            var verificador = janelas.Abertas.OfType<AssinaturaVerificadorForm>().Single();
            Assert.AreEqual("certidao.xml", verificador.ArquivoNome);
            Assert.IsFalse(verificador.tbcVerificadorAssinatura.TabPages.Contains(verificador.tpgVisualizacao));
        }

        [Test]
        public void RemoverDocumentoValidoPedeOndeSalvar()
        {
            Janelas janelas = Clicar(new AssinaturaDocumentoRemoverForm(), arquivos.DocumentoAssinado("foto.png", AssinaturaTests.Imagem), janela => DialogResult.Cancel);

            CollectionAssert.AreEqual(new[] { "Remoção da Assinatura: Atenção: você cancelou a remoção da assinatura do documento." }, janelas.Mensagens);
        }

        [Test]
        public void CertidaoForaDoEsquemaNaoEAssinada()
        {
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
            var form = new AssinaturaCertidaoAdicionarForm();
            ((CheckBox)Janelas.Campo(form, "chkXsdTipoFato")).Checked = true;

            Janelas janelas = Clicar(form, arquivos.Arquivo("certidao.xml", Encoding.UTF8.GetBytes(AssinaturaTests.Certidao)), janela => DialogResult.Cancel);

            Assert.AreEqual("Selecionar Certificados", janelas.Abertas[0].Text);
            StringAssert.Contains("Nenhum certificado selecionado", janelas.Mensagens.Single());
        }
    }
}
